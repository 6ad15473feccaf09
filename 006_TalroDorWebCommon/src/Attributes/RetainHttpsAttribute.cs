using System;

namespace TalroDor.Web.Common.Attributes
{
    /// <summary>
    /// This code can stay when we are secure, because it might be a cached version that someone had
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class RetainHttpsAttribute : Attribute
    {
    }
}
