using System.Collections.Generic;
using TalroDor.Data;

namespace TalroDor.Desktop.ViewModels
{
    /// <summary>
    /// Configuration of a show event type that takes no parameter.
    /// </summary>
    public class ShowEventNullType : ShowEvent
    {
        public ShowEventNullType(int sortOrder, ShowEventType eventType)
        {
            SortOrder = sortOrder;
            EventType = eventType;
        }
    }

    /// <summary>
    /// Configuration of a show event type whose parameter is a number in an optional range, shown
    /// between a prefix and a suffix (such as "seconds").
    /// </summary>
    public class ShowEventNumericType : ShowEventNullType
    {
        public ShowEventNumericType(int sortOrder, ShowEventType eventType, int? min, int? max, string displayPrefix, string displaySuffix)
            : base(sortOrder, eventType)
        {
            Min = min;
            Max = max;
            DisplayPrefix = displayPrefix;
            DisplaySuffix = displaySuffix;
        }

        public int? Min { get; }

        public int? Max { get; }
    }

    /// <summary>
    /// Configuration of a show event type whose parameter is picked from a list: the key is shown,
    /// the value is stored.
    /// </summary>
    public class ShowEventDropdownType : ShowEventNullType
    {
        public ShowEventDropdownType(int sortOrder, ShowEventType eventType, IDictionary<string, string> options)
            : base(sortOrder, eventType)
        {
            Options = options;
        }

        public IDictionary<string, string> Options { get; }
    }
}
