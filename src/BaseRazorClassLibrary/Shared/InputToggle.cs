/*
 * Checkbox styled as a switch, with a label. Checked flows in one way, each change event is
 * forwarded to OnChange, and the component keeps no state of its own.
 */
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
	/// <summary>
	/// A new GUID per instance gives each checkbox a distinct id, so the label's for attribute
	/// targets only its own checkbox even with many toggles on one page.
	/// </summary>
	private string Id = Guid.NewGuid().ToString();

	protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "form-check form-switch form-check-custom form-check-solid d-inline-block");
		builder.OpenElement(2, "input");
		builder.AddAttribute(3, "id", Id);
		// For a checkbox, the forwarded ChangeEventArgs carry the new checked state as a bool in
		// Value.
		builder.AddAttribute(4, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (e) =>
		{
			return OnChange.InvokeAsync(e);
		}));
		builder.AddAttribute(5, "class", "form-check-input h-20px w-30px");
		builder.AddAttribute(6, "type", "checkbox");
		builder.AddAttribute(7, "checked", Checked);
		builder.CloseElement();
		builder.AddMarkupContent(8, "\n    ");
		builder.OpenElement(9, "label");
		builder.AddAttribute(10, "class", "form-check-label");
		builder.AddAttribute(11, "for", Id);
		builder.AddContent(12, Label);
		builder.CloseElement();
		builder.CloseElement();
	}
}
