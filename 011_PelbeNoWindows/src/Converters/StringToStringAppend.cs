/*
 * Concatenates ToPrepend, the value and ToAppend. Null parts add nothing, because string
 * concatenation treats null as empty.
 */
using System;

namespace PelbeNo.Windows.Converters
{
    public class StringToStringAppend : AbstractConverter<String, String>
    {
        public String ToAppend { get; set; }
        public String ToPrepend { get; set; }

        protected override string Convert(string value)
        {
            return ToPrepend + value + ToAppend;
        }
    }
}
