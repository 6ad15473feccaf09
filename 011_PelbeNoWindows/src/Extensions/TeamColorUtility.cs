/*
 * Maps TeamColor values to fixed WPF colors and shared brushes, and maps a brush back to its
 * TeamColor. Each brush is built from its Color field and frozen in the static constructor, so the
 * dictionaries and every caller share the same frozen instances. There are three lookup tables:
 * brushes and colors over the same eight keys, and a separate unranked-group brush table that
 * replaces Gray and Default with Pink and Turqoise.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;

namespace PelbeNo.Windows.Extensions;

using System.Windows.Media;

public static class TeamColorUtility
{
    /// <summary>
    ///  Specification Colors
    /// </summary>
    private static readonly Color BlueColor = (Color)ColorConverter.ConvertFromString("#0071BC");
    private static readonly Brush BlueBrush = new SolidColorBrush(BlueColor);
    private static readonly Color GreenColor = (Color)ColorConverter.ConvertFromString("#8CC542");
    private static readonly Brush GreenBrush = new SolidColorBrush(GreenColor);
    private static readonly Color RedColor = (Color)ColorConverter.ConvertFromString("#ED1C24");
    private static readonly Brush RedBrush = new SolidColorBrush(RedColor);
    private static readonly Color OrangeColor = (Color)ColorConverter.ConvertFromString("#F7941E");
    private static readonly Brush OrangeBrush = new SolidColorBrush(OrangeColor);
    private static readonly Color PurpleColor = (Color)ColorConverter.ConvertFromString("#9F55E0");
    private static readonly Brush PurpleBrush = new SolidColorBrush(PurpleColor);
    private static readonly Color YellowColor = (Color)ColorConverter.ConvertFromString("#FCD844");
    private static readonly Brush YellowBrush = new SolidColorBrush(YellowColor);

    private static readonly Color GrayColor = (Color)ColorConverter.ConvertFromString("#CCCCCC");
    private static readonly Brush GrayBrush = new SolidColorBrush(GrayColor);

    private static readonly Color WhiteColor = (Color)ColorConverter.ConvertFromString("#FFFFFF");
    private static readonly Brush WhiteBrush = new SolidColorBrush(WhiteColor);

    private static readonly Color PinkColor = (Color)ColorConverter.ConvertFromString("#F4A4BD");
    private static readonly Brush PinkBrush = new SolidColorBrush(PinkColor);
    private static readonly Color TurqoiseColor = (Color)ColorConverter.ConvertFromString("#00B6A9");
    private static readonly Brush TurqoiseBrush = new SolidColorBrush(TurqoiseColor);

    /// <summary>
    /// Its keys make up AllColors and its values GetAllBrushes, and ToBrush and ToTeamColor read
    /// it, so Pink and Turqoise are absent from all of these.
    /// </summary>
    public static readonly Dictionary<TeamColor, Brush> TeamColorToBrushDictionary = new Dictionary<TeamColor, Brush>
    {
        { TeamColor.Blue, BlueBrush },
        { TeamColor.Green, GreenBrush },
        { TeamColor.Red, RedBrush },
        { TeamColor.Yellow, YellowBrush },
        { TeamColor.Purple, PurpleBrush },
        { TeamColor.Orange, OrangeBrush },
        { TeamColor.Gray, GrayBrush },
        { TeamColor.Default, WhiteBrush }
    };

    public static readonly Dictionary<TeamColor, Color> TeamColorToColorDictionary = new Dictionary<TeamColor, Color>
    {
        { TeamColor.Blue, BlueColor },
        { TeamColor.Green, GreenColor },
        { TeamColor.Red, RedColor },
        { TeamColor.Yellow, YellowColor },
        { TeamColor.Purple, PurpleColor },
        { TeamColor.Orange, OrangeColor },
        { TeamColor.Gray, GrayColor },
        { TeamColor.Default, WhiteColor }
    };

    /// <summary>
    /// Has no Gray or Default entry, and ToBrush and ToTeamColor never consult this table.
    /// </summary>
    public static readonly Dictionary<TeamColor, Brush> UnrankedGroupColorToBrushDictionary = new Dictionary<TeamColor, Brush>
    {
        { TeamColor.Blue, BlueBrush },
        { TeamColor.Green, GreenBrush },
        { TeamColor.Red, RedBrush },
        { TeamColor.Yellow, YellowBrush },
        { TeamColor.Purple, PurpleBrush },
        { TeamColor.Orange, OrangeBrush },
        { TeamColor.Pink, PinkBrush },
        { TeamColor.Turqoise, TurqoiseBrush }
    };

    /// <summary>
    /// Static field initializers run before this body, so the brushes already sit in the
    /// dictionaries when frozen; frozen brushes cannot be modified and can be used from any thread.
    /// </summary>
    static TeamColorUtility()
    {
        BlueBrush.Freeze();
        GreenBrush.Freeze();
        RedBrush.Freeze();
        YellowBrush.Freeze();
        PurpleBrush.Freeze();
        OrangeBrush.Freeze();
        GrayBrush.Freeze();
        WhiteBrush.Freeze();
        PinkBrush.Freeze();
        TurqoiseBrush.Freeze();
    }

    public static IEnumerable<TeamColor> AllColors => TeamColorToBrushDictionary.Keys;

    /// <summary>
    /// A key missing from the brush table, such as Pink or Turqoise, gets the value of whichever
    /// entry the dictionary enumerates first instead of an exception.
    /// </summary>
    public static Brush ToBrush(this TeamColor teamColor)
    {
        if (!TeamColorToBrushDictionary.ContainsKey(teamColor))
        {
            return TeamColorToBrushDictionary.First().Value;
        }
        return TeamColorToBrushDictionary[teamColor];
    }

    public static Color ToColor(this TeamColor teamColor)
    {
        // Same fallback as ToBrush, applied to the color table.
        if (!TeamColorToColorDictionary.ContainsKey(teamColor))
        {
            return TeamColorToColorDictionary.First().Value;
        }
        return TeamColorToColorDictionary[teamColor];
    }

    public static TeamColor ToTeamColor(this Brush brushColor)
    {
        if (brushColor is not null)
        {
            // Compares with Equals against the brush table; a brush absent from it, such as
            // PinkBrush from the unranked table, makes First throw InvalidOperationException,
            // while null maps to Blue.
            return TeamColorToBrushDictionary.First(kv => Equals(kv.Value, brushColor)).Key;
        }
        return TeamColor.Blue;
    }

    public static IEnumerable<Brush> GetAllBrushes()
    {
        // Returns the dictionary's live Values collection, not a copy.
        return TeamColorToBrushDictionary.Values;
    }

    public static IEnumerable<Brush> GetUnrankedGroupBrushes()
    {
        return UnrankedGroupColorToBrushDictionary.Values;
    }
}
