/*
 * Renders a KnockoutTagWrapper around a self-closing input with a value binding and checks the
 * exact HTML. The div's existing label stays first, the input is appended after it, and the class
 * attribute given to the wrapper appears on the input.
 */
using System.Web.Mvc;
using PelbeNo.Web.Common.Knockout;
using PelbeNo.Web.Common.Knockout.Binding;
using Xunit;

namespace PelbeNo.Web.Common.Tests
{
    public class KnockoutTagTests
    {
        [Fact]
        public void WrapperPutsTheBoundTagInsideItsWrapper()
        {
            var input = new KnockoutTagBuilder<object>("input", "email") { TagRenderMode = TagRenderMode.SelfClosing };
            input.Items.Add(new KnockoutBindingStringItem("value", "email", false));
            var wrapper = new KnockoutTagWrapper<object>(new TagBuilder("div") { InnerHtml = "<label>Email</label>" }, input, InnerHtmlMode.Append);
            wrapper.Attributes.Add(new AttributeItem("class", "field"));

            Assert.Equal("<div><label>Email</label><input class=\"field\" data-bind=\"value: email\" name=\"email\" /></div>", wrapper.ToHtmlString());
        }
    }
}
