/*
 * Renders previous and next buttons. Between them it shows a windowed list of page numbers when
 * the total count is known, or otherwise only the current page. A click only reports the requested
 * page through PageChanged, and the parent updates Page. With more than seven pages, the list
 * keeps the first page, the last page, and the current page with its neighbours, and puts ellipses
 * in the gaps.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace BaseRazorClassLibrary.Shared
{
    public partial class Pagination : ComponentBase
    {
        [Parameter]
        public int Page { get; set; }

        [Parameter]
        public int TotalPages { get; set; } = 0;

        [Parameter]
        public bool HasTotalCount { get; set; } = false;

        [Parameter]
        public bool HasContinuationToken { get; set; } = false;

        [Parameter]
        public EventCallback<int> PageChanged { get; set; } = default!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // A zero or negative TotalPages renders nothing, even in continuation-token mode.
            if (this.TotalPages <= 0)
            {
                return;
            }

            builder.OpenElement(0, "ul");
            builder.AddAttribute(1, "class", "pagination");

            builder.OpenElement(2, "li");
            builder.AddAttribute(3, "class", "paginate_button page-item previous " + (this.Page == 1 ? "disabled" : string.Empty));
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoToPage(this.Page - 1)));
            builder.AddAttribute(6, "class", "page-link cursor-pointer");
            builder.AddMarkupContent(7, "<i class=\"previous\"></i>");
            builder.CloseElement();
            builder.CloseElement();

            if (this.HasTotalCount)
            {
                for (var pageNumber = 1; pageNumber <= this.TotalPages; pageNumber++)
                {
                    // With seven or fewer pages, and always for the first and last page, the else
                    // branch renders the page directly. For example, take TotalPages = 10 and Page
                    // = 6. Page 2 becomes a leading ellipsis because 6 > 4. Pages 5 to 7 fall in
                    // the Page ± 1 window. Page 9 becomes a trailing ellipsis because 6 < 7. Pages
                    // 3, 4 and 8 are dropped, giving 1 … 5 6 7 … 10.
                    if (this.TotalPages > 7 && pageNumber != 1 && pageNumber != this.TotalPages)
                    {
                        var isLeadingGap = pageNumber == 2 && this.Page > 4;
                        var isTrailingGap = pageNumber == this.TotalPages - 1 && this.Page < this.TotalPages - 3;

                        if (isLeadingGap || isTrailingGap)
                        {
                            builder.AddMarkupContent(8, "<li class=\"paginate_button page-item disabled\"><a class=\"page-link\">…</a></li>");
                        }
                        else if (pageNumber >= this.Page - 1 && pageNumber <= this.Page + 1)
                        {
                            BuildPageItem(builder, 9, pageNumber);
                        }
                        else if ((this.Page < 5 && pageNumber <= 5) || (this.Page > this.TotalPages - 4 && pageNumber >= this.TotalPages - 4))
                        {
                            // Near either end the window widens to the first or last five pages;
                            // with Page = 2 this renders 1 2 3 4 5 … 10.
                            BuildPageItem(builder, 15, pageNumber);
                        }
                    }
                    else
                    {
                        BuildPageItem(builder, 21, pageNumber);
                    }
                }
            }
            else
            {
                // Without a total count, only the current page is shown, as an active item with no
                // click handler.
                builder.OpenElement(27, "li");
                builder.AddAttribute(28, "class", "paginate_button page-item active");
                builder.OpenElement(29, "a");
                builder.AddAttribute(30, "class", "page-link cursor-pointer");
                builder.AddContent(31, this.Page);
                builder.CloseElement();
                builder.CloseElement();
            }

            // Next is disabled on the last page of a counted list. It is also disabled when there
            // is neither a count nor a continuation token, so no later page is known.
            var isNextDisabled = (this.Page == this.TotalPages && this.HasTotalCount) || (this.HasContinuationToken == false && this.HasTotalCount == false);

            builder.OpenElement(32, "li");
            builder.AddAttribute(33, "class", "paginate_button page-item next " + (isNextDisabled ? "disabled" : string.Empty));
            builder.OpenElement(34, "a");
            builder.AddAttribute(35, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoToPage(this.Page + 1)));
            builder.AddAttribute(36, "class", "page-link cursor-pointer");
            builder.AddMarkupContent(37, "<i class=\"next\"></i>");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Each item takes six consecutive sequence numbers from the given start, which is why
        /// callers pass 9, 15 and 21 and the fixed markup resumes at 27. Each lambda captures its
        /// own pageNumber, so each item reports its own number.
        /// </summary>
        private void BuildPageItem(RenderTreeBuilder builder, int sequence, int pageNumber)
        {
            builder.OpenElement(sequence, "li");
            builder.AddAttribute(sequence + 1, "class", "paginate_button page-item " + (this.Page == pageNumber ? "active" : string.Empty) + " ");
            builder.OpenElement(sequence + 2, "a");
            builder.AddAttribute(sequence + 3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoToPage(pageNumber)));
            builder.AddAttribute(sequence + 4, "class", "page-link cursor-pointer");
            builder.AddContent(sequence + 5, pageNumber);
            builder.CloseElement();
            builder.CloseElement();
        }

        private async Task GoToPage(int page)
        {
            await this.PageChanged.InvokeAsync(page);
        }
    }
}
