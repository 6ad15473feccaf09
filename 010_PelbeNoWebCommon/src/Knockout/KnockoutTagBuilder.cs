/*
 * Wraps an MVC TagBuilder for one element and adds the attributes supplied by the KnockoutBinding
 * base when the tag is rendered. ApplyAttributes writes attributes from an anonymous object or a
 * dictionary straight into the TagBuilder. Each ToHtmlString call reapplies GetHtmlAttributes and
 * then renders with TagRenderMode, which starts as Normal.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using PelbeNo.Web.Common.Knockout.Binding;

namespace PelbeNo.Web.Common.Knockout
{
    public class KnockoutTagBuilder<TModel> : KnockoutBinding<TModel>, IHtmlString
    {
        private readonly TagBuilder _tagBuilder;

        public KnockoutTagBuilder(string tagName)
            : this(tagName, null)
        {

        }

        public KnockoutTagBuilder(string tagName, string nameAttribute)
        {
            _tagBuilder = new TagBuilder(tagName);
            TagRenderMode = TagRenderMode.Normal;

            if (!string.IsNullOrEmpty(nameAttribute))
            {
                _tagBuilder.Attributes["name"] = nameAttribute;
            }
        }

        public void ApplyAttributes(object htmlAttributes)
        {
            ApplyAttributes(HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes));
        }

        public void ApplyAttributes(IDictionary<string, object> htmlAttributes)
        {
            if (htmlAttributes != null)
            {
                foreach (var attribute in htmlAttributes)
                {
                    // A later value overwrites an earlier one with the same key, and a null value
                    // is stored as null rather than skipped.
                    _tagBuilder.Attributes[attribute.Key] = attribute.Value == null ? null : attribute.Value.ToString();
                }
            }
        }

        public string InnerHtml
        {
            get { return _tagBuilder.InnerHtml; }
            set { _tagBuilder.InnerHtml = value; }
        }

        public KnockoutTagBuilder<TModel> SetInnerHtml(string innerHtml)
        {
            InnerHtml = innerHtml;
            return this;
        }

        public TagRenderMode TagRenderMode { get; set; }
        
        public string ToHtmlString()
        {
            ApplyAttributes(GetHtmlAttributes());
            return _tagBuilder.ToString(TagRenderMode);
        }

        /// <summary>
        /// Caller attributes are applied after the binding attributes, so they win on conflicting
        /// keys. KnockoutTagWrapper passes its own binding attributes through this overload.
        /// </summary>
        public string ToHtmlString(Dictionary<string, object> htmlAttributes)
        {
            ApplyAttributes(GetHtmlAttributes());
            ApplyAttributes(htmlAttributes);
            return _tagBuilder.ToString(TagRenderMode);
        }
    }
}
