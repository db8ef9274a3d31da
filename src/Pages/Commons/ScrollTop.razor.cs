/*
 * Emits a fixed scroll-to-top button as static markup, with no parameters or handlers; any
 * scrolling behaviour relies on its id and data attribute.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace BaseRazorClassLibrary.Shared
{
	public partial class ScrollTop : ComponentBase
	{
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(0, "<div id=\"kt_scrolltop\" class=\"scrolltop\" data-kt-scrolltop=\"true\"><i class=\"ki-duotone ki-arrow-up fs-1\"><i class=\"path1\"></i>\n        <i class=\"path2\"></i></i></div>");
		}
	}
}
