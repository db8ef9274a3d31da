/*
 * Renders a multi-select marked for select2 inside a wrapper div. The wrapper's data attributes
 * carry the assembly, the select and unselect function names, the initial values, the id and the
 * placeholder. Options come from ChildContent. There is no C# binding or callback, so selection
 * changes are left to client-side code that reads these attributes.
 */
using Microsoft.AspNetCore.Components;

namespace BaseRazorClassLibrary.Shared;

public class InputSelect2Multiple : ComponentBase
{
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Parameter]
    public string? Assembly { get; set; }

    [Parameter]
    public string? SelectFunctionName { get; set; }

    [Parameter]
    public string? UnselectFunctionName { get; set; }

    [Parameter]
    public List<string> InitialValues { get; set; } = new List<string>();

    [Parameter]
    public string? Id { get; set; }

    [Parameter]
    public string? InputCssClasses { get; set; }

    [Parameter]
    public string? Placeholder { get; set; }

    /// <summary>
    /// A non-blank InputCssClasses replaces the default classes entirely instead of adding to them,
    /// unlike InputSelect2, which appends.
    /// </summary>
    private string GetInputCss()
    {
        if (string.IsNullOrWhiteSpace(InputCssClasses))
        {
            return "form-select form-select-solid";
        }
        else
        {
            return InputCssClasses;
        }
    }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "\uFEFF");
        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "w-100");
        builder.AddAttribute(3, "id", "kt_select2_component_multiple");
        builder.AddAttribute(4, "data-assembly", Assembly);
        builder.AddAttribute(5, "data-select-function-name", SelectFunctionName);
        builder.AddAttribute(6, "data-unselect-function-name", UnselectFunctionName);
        // Values are joined with commas and no spaces, so ["a", "b"] becomes "a,b" and an empty
        // list gives an empty string.
        builder.AddAttribute(7, "data-initial-values", string.Join(",", InitialValues));
        builder.AddAttribute(8, "data-id", Id);
        builder.AddAttribute(9, "data-placeholder", Placeholder);
        builder.AddAttribute(10, "style", "min-width:200px");
        builder.OpenElement(11, "select");
        // The same Id is used here and as data-id on the wrapper; when it is null, Blazor omits
        // both attributes.
        builder.AddAttribute(12, "id", Id);
        builder.AddAttribute(13, "class", GetInputCss());
        builder.AddAttribute(14, "data-control", "select2");
        builder.AddAttribute(15, "multiple", "multiple");
        builder.AddContent(16, ChildContent);
        builder.CloseElement();
        builder.CloseElement();
    }
}
