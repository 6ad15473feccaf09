/*
 * Declares three enumerations and no behavior: FormIcon lists icon choices, FormIconDisplayMode
 * pairs a normal or IconOnlyXS style with prepend or append placement, and InputType lists input
 * kinds.
 */
namespace PelbeNo.Web.Common.Extensions
{
    public enum FormIcon
    {
        /// <summary>
        /// None comes first, so its value is 0 and it is what an unassigned FormIcon field holds.
        /// </summary>
        None,
        Blank_XS_SM_MD,
        Blank_XS_SM,
        Blank_XS,
        Blank,
        User,
        Lock,
        Pencil,
        Email,
        Phone,
        Birthday,
        TalroDor,
        Location,
        Hospital,
        Calendar,
        Suitcase,
        ThumbTack,
        Key,
        CrossHairs,
        Money,
        Note,
        NumericSort,
        Search,
        Clock,
        ArrowLeft,
        ArrowRight,
        ArrowDown,
        CreditCard,
        Save,
        Stop,
        EmailClear,
        Add,
        Scissors,
        Home,
        FileText,
        Gear,
        UserPlus,
        Check,
        Remove,
        Star,
        Gender,
        Color,
        List,
        Google,
        Facebook,
        TextWidth
    }

    public enum FormIconDisplayMode
    {
        /// <summary>
        /// As value 0, NormalPrepend is the default for an unset display mode.
        /// </summary>
        NormalPrepend,
        NormalAppend,
        IconOnlyXSPrepend,
        IconOnlyXSAppend
    }

    public enum InputType
    {
        CheckBox,
        Password,
        Date,
        Text,
        Hidden,
        DropDownList,
        EnumDropDownList,
        Color
    }
}
