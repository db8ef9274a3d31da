using Microsoft.AspNetCore.Components;

namespace BaseRazorClassLibrary.Shared;

public class InputToggle : ComponentBase
{
	[Parameter]
	public bool Checked { get; set; }
	[Parameter]
	public EventCallback<ChangeEventArgs> OnChange { get; set; }
	[Parameter]
	public string? Label { get; set; }
	private string Id = Guid.NewGuid().ToString();

	protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", "form-check form-switch form-check-custom form-check-solid d-inline-block");
		__builder.OpenElement(2, "input");
		__builder.AddAttribute(3, "id", Id);
		__builder.AddAttribute(4, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (e) =>
		{
			return OnChange.InvokeAsync(e);
		}));
		__builder.AddAttribute(5, "class", "form-check-input h-20px w-30px");
		__builder.AddAttribute(6, "type", "checkbox");
		__builder.AddAttribute(7, "checked", Checked);
		__builder.CloseElement();
		__builder.AddMarkupContent(8, "\n    ");
		__builder.OpenElement(9, "label");
		__builder.AddAttribute(10, "class", "form-check-label");
		__builder.AddAttribute(11, "for", Id);
		__builder.AddContent(12, Label);
		__builder.CloseElement();
		__builder.CloseElement();
	}
}
