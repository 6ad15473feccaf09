/*
 * Renders a Knockout-bound tag inside one or two plain wrapper tags. ToHtmlString renders the
 * inner KnockoutTagBuilder with this wrapper's binding attributes layered over the tag's own
 * attributes. It then places that markup, according to InnerHtmlMode, into the internal wrapper if
 * one was given and otherwise into the external wrapper. It returns the external wrapper's markup.
 */
using System;
using System.Web;
using System.Web.Mvc;
using PelbeNo.Web.Common.Knockout.Binding;

namespace PelbeNo.Web.Common.Knockout
{
    public class KnockoutTagWrapper<TModel> : KnockoutBinding<TModel>, IHtmlString
    {
        private readonly TagBuilder _externalWrapper;
        private readonly TagBuilder _internalWrapper;
        private readonly KnockoutTagBuilder<TModel> _knockoutTag;

        public KnockoutTagWrapper(TagBuilder externalWrapper, TagBuilder internalWrapper, KnockoutTagBuilder<TModel> knockoutTag, InnerHtmlMode innerHtmlMode)
            : this(externalWrapper, knockoutTag, innerHtmlMode)
        {
            _internalWrapper = internalWrapper;
        }

        public KnockoutTagWrapper(TagBuilder externalWrapper, KnockoutTagBuilder<TModel> knockoutTag, InnerHtmlMode innerHtmlMode)
        {
            if (externalWrapper == null)
            {
                throw new ArgumentNullException("externalWrapper");
            }

            _externalWrapper = externalWrapper;
            _knockoutTag = knockoutTag;
            InnerHtmlMode = innerHtmlMode;
            TagRenderMode = TagRenderMode.Normal;
        }

        public TagRenderMode TagRenderMode { get; set; }
        public InnerHtmlMode InnerHtmlMode { get; set; }

        public string ToHtmlString()
        {
            var innerHtml = _knockoutTag.ToHtmlString(GetHtmlAttributes());
            SetInnerHtml(_internalWrapper ?? _externalWrapper, innerHtml);
            return _externalWrapper.ToString(TagRenderMode);
        }

        /// <summary>
        /// Each call changes the wrapper's stored InnerHtml, so rendering twice with Append or
        /// Prepend adds the tag markup twice, while Replace discards existing content. A null
        /// InnerHtml is first turned into an empty string so it can be concatenated.
        /// </summary>
        private void SetInnerHtml(TagBuilder tagBuilder, string innerHtml)
        {
            if (tagBuilder.InnerHtml == null)
            {
                tagBuilder.InnerHtml = string.Empty;
            }

            switch (InnerHtmlMode)
            {
                case InnerHtmlMode.Append:
                    tagBuilder.InnerHtml = tagBuilder.InnerHtml + innerHtml;
                    break;
                case InnerHtmlMode.Prepend:
                    tagBuilder.InnerHtml = innerHtml + tagBuilder.InnerHtml;
                    break;
                case InnerHtmlMode.Replace:
                    tagBuilder.InnerHtml = innerHtml;
                    break;
                default:
                    // Reached only for an InnerHtmlMode value other than Append, Prepend or
                    // Replace, such as an integer cast to the enum.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
