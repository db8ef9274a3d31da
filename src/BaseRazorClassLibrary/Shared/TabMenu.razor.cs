/*
 * Renders a tab strip: a container div holding a list with one nav item per entry in Pages, each a
 * NavLink whose href is the entry's Link and whose text is its Title, followed by any
 * caller-supplied RenderFragment below the list.
 */
using BaseRazorClassLibrary.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;


namespace BaseRazorClassLibrary.Shared
{
    public class TabMenu : ComponentBase
    {
        [Parameter] public List<TabItem> Pages { get; set; } = new List<TabItem>();

        // For advance Scenarios 
        [Parameter] public RenderFragment RenderFragment { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "app-container container-xxl");
            builder.OpenElement(2, "ul");
            builder.AddAttribute(3, "class", "nav nav-custom nav-tabs nav-line-tabs nav-line-tabs-2x border-1 border-gray-300 fs-6 fw-bold mb-8");

            // Sequence numbers 4 to 10 repeat on every pass, and Blazor diffs the repeated block
            // by position, so three pages yield three li elements in list order.
            foreach (TabItem tabComponent in Pages)
            {
                builder.OpenElement(4, "li");
                builder.AddAttribute(5, "class", "nav-item");
                // NavLink compares its href with the current URL and adds its active class on a
                // match, which is what highlights the current tab.
                builder.OpenComponent<NavLink>(6);
                builder.AddComponentParameter(7, "href", tabComponent.Link);
                builder.AddComponentParameter(8, "class", "nav-link text-active-primary pb-4");
                builder.AddAttribute(9, "ChildContent", (RenderFragment)(linkBuilder =>
                {
                    linkBuilder.AddContent(10, tabComponent.Title);
                }));
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.AddMarkupContent(11, "    \n\n    ");
            // A null fragment adds nothing, leaving only the tab strip inside the container.
            builder.AddContent(12, RenderFragment);
            builder.CloseElement();
        }
    }
}
