/*
 * A two-step dialog for deleting a user or revoking their access. A parent first calls OpenModal
 * with the user and the mode flag, which shows a confirmation popup whose wording and placeholder
 * value depend on that flag. Confirming runs HandleSubmit, which shows a spinner, calls the users
 * service and then either shows a success popup or simply closes. Pressing OK on the success popup
 * clears the state and raises UserDeletedEventCallback so the parent can react.
 */
using BaseRazorClassLibrary.Services;
using BaseRazorClassLibrary.Shared;
using BaseRazorClassLibrary.Shared.ResourceFiles;
using BaseRazorClassLibrary.ViewModels.Users;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace BaseRazorClassLibrary.Partials.Users;

public class DeleteUser : ComponentWithCancellationToken
{
    [Inject]
    private IStringLocalizer<Resources> localizer { get; set; }
    [Inject]
    private IUsersService usersService { get; set; }

    [Parameter] public EventCallback UserDeletedEventCallback { get; set; }

    /// <summary>
    /// Passed to the users service unchanged with each deletion; null is allowed by its type.
    /// </summary>
    [Parameter] public Guid? ResellerId { get; set; }
    /// <summary>
    /// Set by OpenModal and read by both the messages and HandleSubmit, so OpenModal must run
    /// before either. A null user would fail when a message is formatted.
    /// </summary>
    private UserViewModel user { get; set; }

    private bool showSuccessMessage { get; set; } = false;
    private bool showDeleteUserModal { get; set; } = false;
    private bool isLoading { get; set; } = false;
    /// <summary>
    /// Chooses between the revoke wording, filled with the user's email, and the delete wording,
    /// filled with the user's full name. It applies to the question, the confirm button and the
    /// result.
    /// </summary>
    private bool removeUserAccess { get; set; } = false;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The confirmation state takes precedence over the success popup. The spinner only appears
        // inside this state, because HandleSubmit sets isLoading while showDeleteUserModal is
        // still true and hides the modal only after the request returns.
        if (showDeleteUserModal)
        {
            if (isLoading)
            {
                builder.OpenComponent<PageSpinner>(0);
                builder.CloseComponent();
                return;
            }

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "swal2-container swal2-center swal2-backdrop-show");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "swal2-popup swal2-modal swal2-icon-warning swal2-show d-grid");
            builder.AddMarkupContent(5, "<div class=\"swal2-icon swal2-warning swal2-icon-show d-flex\"><div class=\"swal2-icon-content\">!</div></div>\n                ");

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "swal2-html-container text-center mt-10 d-block");
            builder.AddContent(8, removeUserAccess
                ? GetDeleteMessageFilled("AreYouSureYouWantToRevokeAccess")
                : GetDeleteMessageFilled("AreYouSureYouWantToDelete"));
            builder.CloseElement();
            builder.AddMarkupContent(9, "\n                ");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "swal2-actions");

            builder.OpenElement(12, "button");
            builder.AddAttribute(13, "type", "button");
            // Because the handler runs through an EventCallback, a render happens at its first
            // await and the spinner is shown while the request is pending.
            builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleSubmit));
            builder.AddAttribute(15, "class", "swal2-confirm btn btn-primary d-inline-block");
            builder.AddContent(16, removeUserAccess
                ? localizer["AreYouSureYouWantToRevokeAccessYesMessage"].Value
                : localizer["AreYouSureYouWantToDeleteYesMessage"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(17, "\n                    ");

            builder.OpenElement(18, "button");
            builder.AddAttribute(19, "type", "button");
            builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DiscardChanges));
            builder.AddAttribute(21, "class", "swal2-cancel btn btn-active-light d-inline-block");
            // The cancel text uses the delete-mode key in both modes.
            builder.AddContent(22, localizer["AreYouSureYouWantToDeleteNoMessage"].Value);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            return;
        }

        if (showSuccessMessage)
        {
            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "swal2-container swal2-center swal2-backdrop-show");
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "swal2-popup swal2-modal swal2-icon-success swal2-show d-grid");
            builder.AddMarkupContent(27, "<div class=\"swal2-icon swal2-success swal2-icon-show d-flex\"><div class=\"swal2-success-circular-line-left\" style=\"background-color: rgb(255, 255, 255);\"></div>\n                <span class=\"swal2-success-line-tip\"></span> <span class=\"swal2-success-line-long\"></span>\n                <div class=\"swal2-success-ring\"></div> <div class=\"swal2-success-fix\" style=\"background-color: rgb(255, 255, 255);\"></div>\n                <div class=\"swal2-success-circular-line-right\" style=\"background-color: rgb(255, 255, 255);\"></div></div>\n            ");

            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "swal2-html-container text-center mt-10");
            builder.AddContent(30, removeUserAccess
                ? GetDeleteMessageFilled("UserAccessRevoked")
                : GetDeleteMessageFilled("UserDeleted"));
            builder.CloseElement();
            builder.AddMarkupContent(31, "\n            ");

            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "swal2-actions");
            builder.OpenElement(34, "button");
            // OK clears both flags and only then notifies the parent.
            builder.AddAttribute(35, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, UpdateList));
            builder.AddAttribute(36, "type", "button");
            builder.AddAttribute(37, "class", "swal2-confirm btn btn-primary");
            builder.AddContent(38, localizer["OkMessage"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }
    }

    public void OpenModal(UserViewModel userToDelete, bool isRemoveUserAccess)
    {
        removeUserAccess = isRemoveUserAccess;
        showDeleteUserModal = true;
        isLoading = true;
        user = userToDelete;
        isLoading = false;
    }

    /// <summary>
    /// On a success status the success popup is shown. On any other status the dialog just closes
    /// with no message, and a null response leaves showSuccessMessage as it was.
    /// </summary>
    public async Task HandleSubmit()
    {
        isLoading = true;
        var response = await usersService.DeleteUser(user, ResellerId, ComponentCancellationToken);

        showDeleteUserModal = false;
        if (response != null)
        {
            showSuccessMessage = response.IsSuccessStatusCode;
        }
        isLoading = false;
    }

    private void DiscardChanges()
    {
        // Closes the dialog without calling the service; user and removeUserAccess keep their
        // values until the next OpenModal.
        showDeleteUserModal = false;
    }

    private async Task UpdateList()
    {
        showSuccessMessage = false;
        showDeleteUserModal = false;
        await UserDeletedEventCallback.InvokeAsync();
    }
    /// <summary>
    /// Looks up the resource and fills placeholder {0}. For example, a template of "Delete {0}?"
    /// gets user.FullName in delete mode and user.Email in revoke mode. A template without a
    /// placeholder comes back unchanged, and the ?? guards against a null Value.
    /// </summary>
    private string GetDeleteMessageFilled(string resource)
    {
        string template = localizer[resource].Value ?? string.Empty;
        return removeUserAccess ? string.Format(template, user.Email) : string.Format(template, user.FullName);
    }
}
