/*
 * Renders a dashed, bordered notice box whose colour and icon follow the NoticeType parameter,
 * with an optional title above the caller's content. The type is first turned into one CSS colour
 * suffix through a static lookup table. That single suffix then feeds the background, border, icon
 * and text classes. Extra classes from the caller are appended to the outer div.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using BaseRazorClassLibrary.Enums;

namespace BaseRazorClassLibrary.Shared
{
    public partial class Notice : ComponentBase
    {
        [Parameter]
        public NoticeType Type { get; set; }

        [Parameter]
        public string AdditionalClasses { get; set; } = string.Empty;

        [Parameter]
        public RenderFragment ChildContent { get; set; } = null!;

        [Parameter]
        public RenderFragment Title { get; set; } = null!;

        private static readonly string DefaultCssClass = "info";

        /// <summary>
        /// Each mapped type uses its own lowercase name as the suffix; a type not listed here falls
        /// back to DefaultCssClass.
        /// </summary>
        private static readonly Dictionary<NoticeType, string> CssClassMapper = new()
        {
            { NoticeType.Info, "info" },
            { NoticeType.Warning, "warning" },
            { NoticeType.Danger, "danger" },
            { NoticeType.Success, "success" }
        };

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            var cssClass = GetCssClassByNoticeType(this.Type);

            builder.OpenElement(0, "div");
            // For Type = Warning this yields "bg-light-warning" and "border-warning";
            // AdditionalClasses comes last, so an empty value only leaves a trailing space.
            builder.AddAttribute(1, "class", "notice d-flex bg-light-" + cssClass + " rounded border border-1 border-" + cssClass + " border-dashed p-3 align-items-center w-100 " + this.AdditionalClasses);

            builder.OpenElement(2, "span");
            builder.AddAttribute(3, "class", "svg-icon svg-icon-" + cssClass + " svg-icon-2hx me-4");
            // Info gets the information-2 icon and Warning and Danger share information-5. Every
            // other value, including Success or an unlisted cast value, takes the check-circle
            // branch. Each branch has its own sequence numbers, so the renderer treats the icons
            // as distinct elements.
            if (this.Type == NoticeType.Info)
            {
                builder.OpenElement(4, "i");
                builder.AddAttribute(5, "class", "ki-duotone ki-information-2 fs-2hx text-" + cssClass);
                builder.AddMarkupContent(6, "<i class=\"path1\"></i>\r\n                <i class=\"path2\"></i>\r\n                <i class=\"path3\"></i>");
                builder.CloseElement();
            }
            else if (this.Type == NoticeType.Warning)
            {
                builder.OpenElement(7, "i");
                builder.AddAttribute(8, "class", "ki-duotone ki-information-5 fs-2hx text-" + cssClass);
                builder.AddMarkupContent(9, "<i class=\"path1\"></i>\r\n                <i class=\"path2\"></i>\r\n                <i class=\"path3\"></i>");
                builder.CloseElement();
            }
            else if (this.Type == NoticeType.Danger)
            {
                builder.OpenElement(10, "i");
                builder.AddAttribute(11, "class", "ki-duotone ki-information-5 fs-2hx text-" + cssClass);
                builder.AddMarkupContent(12, "<i class=\"path1\"></i>\r\n                <i class=\"path2\"></i>\r\n                <i class=\"path3\"></i>");
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(13, "i");
                builder.AddAttribute(14, "class", "ki-duotone ki-check-circle fs-2hx text-" + cssClass);
                builder.AddMarkupContent(15, "<i class=\"path1\"></i>\r\n                <i class=\"path2\"></i>");
                builder.CloseElement();
            }
            builder.CloseElement();

            // Whitespace text between the icon span and the text column.
            builder.AddMarkupContent(16, "\r\n    ");

            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "d-flex flex-column flex-grow-1");
            // A null Title omits the heading element entirely, while ChildContent is always
            // rendered.
            if (this.Title != null)
            {
                builder.OpenElement(19, "h4");
                builder.AddAttribute(20, "class", "text-gray-900 fw-bold ");
                builder.AddContent(21, this.Title);
                builder.CloseElement();
            }
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "fs-6 text-gray-700 fw-semibold");
            builder.AddContent(24, this.ChildContent);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// TryGetValue leaves cssClass null for a type missing from the table, so ?? returns
        /// "info". For example, (NoticeType)99 renders info-coloured, yet it still takes the
        /// check-circle icon branch.
        /// </summary>
        private string GetCssClassByNoticeType(NoticeType type)
        {
            CssClassMapper.TryGetValue(type, out var cssClass);
            return cssClass ?? DefaultCssClass;
        }
    }
}
