/*
 * Drives a modal form that creates a user, or edits one, under an optional reseller or customer
 * scope. OpenModal must run first: it checks permissions, copies the passed user into a new
 * working model, loads the groups, sets the role and builds the EditContext that RemoveGroup
 * needs. HandleSubmit then calls EditUser or CreateUser, depending on the isUserEdit flag set
 * while opening. Both methods close the modal and set either the success flag or an error model
 * with a localized description. UpdateList resets the form and raises the parent callback.
 */
namespace BaseRazorClassLibrary.Partials.Users;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using BaseRazorClassLibrary.Enums;
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Helpers;
using BaseRazorClassLibrary.Services;
using BaseRazorClassLibrary.Shared;
using BaseRazorClassLibrary.Shared.ResourceFiles;
using BaseRazorClassLibrary.ViewModels;
using BaseRazorClassLibrary.ViewModels.Users;
using System.Net.Http.Json;

public partial class AddUser : ComponentWithCancellationToken
{
    [Inject]
    NavigationManager navigationManager { get; set; }

    [Inject]
    IClaimsTokenService claimsTokenService { get; set; }

    [Inject]
    IStringLocalizer<Resources> localizer { get; set; }

    [Inject]
    IUsersService usersService { get; set; }

    [Parameter]
    public Guid? ResellerId { get; set; }

    [Parameter]
    public Guid? CustomerId { get; set; }

    [Parameter]
    public bool GrantPortalAccess { get; set; }

    [Parameter]
    public EventCallback UserUpdatedEventCallback { get; set; }

    /// <summary>
    /// Working copy bound to the form. UserToEdit keeps the passed object so its email can still
    /// identify the record on update.
    /// </summary>
    public UserViewModel User = null;

    public UserViewModel UserToEdit = null;

    string loggedUserId = null;

    private EditContext editContext;

    private string groupString = string.Empty;

    private bool isSubmitting = false;

    private bool isUserEdit = false;

    private bool showSuccessMessage = false;

    private bool showErrorMessage = false;

    private bool enableCustomerAccess = false;

    private bool showAddUserModal = false;

    private bool isInitializing = false;

    private ErrorResponseViewModel errorResponse = null;

    private IList<GroupViewModel> groups = new List<GroupViewModel>();

    bool hasFirstName = false;

    bool hasLastName = false;

    string errorMessageLocalizerKey = null;

    public async Task OpenModal(UserViewModel? user, bool isEnableAccess)
    {
        enableCustomerAccess = isEnableAccess;

        // These flags are set before the first await, so they are already in place when the
        // asynchronous calls below yield.
        showAddUserModal = true;
        isInitializing = true;

        var permissions = await claimsTokenService.GetPermissions();
        loggedUserId = await claimsTokenService.GetUserId();

        // Without "User.Create" the caller is sent to /Forbidden and the rest of setup is skipped.
        if (!permissions.Contains("User.Create"))
        {
            navigationManager.NavigateTo("/Forbidden", replace: false);
            return;
        }

        User = new UserViewModel();
        UserToEdit = null;

        if (user is not null)
        {
            UserToEdit = user;
            // When access is being enabled this stays false, so an existing user is submitted
            // through CreateUser rather than EditUser.
            isUserEdit = !enableCustomerAccess;
            User.Id = user.Id;
            User.Email = user.Email;
            User.FirstName = user.FirstName;
            User.LastName = user.LastName;
            // Fields are copied one by one, but Groups shares the passed user's list until it is
            // replaced below in edit mode.
            User.Groups = user.Groups;
            User.Role = user.Role;

            hasFirstName = !string.IsNullOrWhiteSpace(User.FirstName);
            hasLastName = !string.IsNullOrWhiteSpace(User.LastName);
        }

        groups = await usersService.GetGroups(ComponentCancellationToken);

        if (isUserEdit)
        {
            // Swaps both lists for the matching objects from groups. For example, a user group
            // with id X becomes the groups entry with id X, which is the object RemoveGroup passes
            // to Remove.
            User.Groups = groups.Where(x => User.Groups.Select(e => e.Id).Contains((x.Id))).ToList();
            UserToEdit.Groups = groups.Where(x => UserToEdit.Groups.Select(e => e.Id).Contains((x.Id))).ToList();
        }
        // Overwrites the role copied from the passed user.
        SetUserRole();

        // The key is chosen once here and used only by CreateUser. EditUser always uses
        // "ErrorEditingUser".
        errorMessageLocalizerKey = enableCustomerAccess ? "ErrorGrantingAccessToUser" : "ErrorAddingUser";

        editContext = new EditContext(User);
        isInitializing = false;
    }

    public async Task HandleSubmit()
    {
        isSubmitting = true;

        if (isUserEdit)
        {
            await EditUser();
        }
        else
        {
            await CreateUser();
        }

        isSubmitting = false;
    }

    private async Task EditUser()
    {
        // Keyed by the original email, so a changed address in User still targets the right
        // record.
        var response = await usersService.UpdateUser(UserToEdit.Email, User, ResellerId, ComponentCancellationToken);

        showAddUserModal = false;

        // A null response or null content counts as failure, and the error model gets an empty
        // correlation id.
        if (response is not null && response.Content is not null)
        {
            if (response.IsSuccessStatusCode)
            {
                showSuccessMessage = true;
            }
            else
            {
                showErrorMessage = true;
                // If the body yields no error model, an empty one is used so the description can
                // still be set.
                errorResponse = await response.Content.ReadErrorResponseAsync() ?? new ErrorResponseViewModel();
                errorResponse.LocalizedDescription = localizer["ErrorEditingUser"];
            }
        }
        else
        {
            showErrorMessage = true;
            errorResponse = new ErrorResponseViewModel();
            errorResponse.LocalizedDescription = localizer["ErrorEditingUser"];
            errorResponse.CorrelationId = string.Empty;
        }
    }

    private async Task CreateUser()
    {
        var response = await usersService.CreateUser(User, ResellerId, CustomerId, ComponentCancellationToken);

        showAddUserModal = false;

        if (response is not null && response.Content is not null)
        {
            if (response.IsSuccessStatusCode)
            {
                showSuccessMessage = true;
            }
            else
            {
                showErrorMessage = true;
                errorResponse = await response.Content.ReadErrorResponseAsync() ?? new ErrorResponseViewModel();
                errorResponse.LocalizedDescription = localizer[errorMessageLocalizerKey];
            }

            // Reset after any response with content, whether it succeeded or not. The
            // null-response branch keeps the entered data.
            User = new UserViewModel();
        }
        else
        {
            showErrorMessage = true;
            errorResponse = new ErrorResponseViewModel();
            errorResponse.LocalizedDescription = localizer[errorMessageLocalizerKey];
            errorResponse.CorrelationId = string.Empty;
        }
    }

    private void DiscardChanges()
    {
        User = new UserViewModel();
        isUserEdit = false;
        showAddUserModal = false;
    }

    private async Task UpdateList()
    {
        showSuccessMessage = false;
        User = new UserViewModel();
        isUserEdit = false;
        showAddUserModal = false;
        // The parent is notified only after the local state has been reset.
        await UserUpdatedEventCallback.InvokeAsync();
    }

    private void AddGroup(string groupId)
    {
        groupString = string.Empty;
        // Guid.Parse throws on a value that is not a Guid. An id that is not found in groups is
        // ignored.
        var group = groups.Where(x => x.Id.Equals(Guid.Parse(groupId))).FirstOrDefault();
        if (group is not null)
        {
            User.Groups.Add(group);
        }
    }

    private void RemoveGroup(Guid groupId)
    {
        var group = groups.Where(x => x.Id.Equals(groupId)).FirstOrDefault();
        if (group is not null)
        {
            editContext.NotifyFieldChanged(new FieldIdentifier(User, "Groups"));
            User.Groups.Remove(group);
        }
    }

    /// <summary>
    /// Order sets precedence. GrantPortalAccess gives Customer even when ResellerId is set.
    /// ResellerId and CustomerId together give Reseller, and neither gives CSP.
    /// </summary>
    private void SetUserRole()
    {
        if (GrantPortalAccess)
        {
            User.Role = UserRole.Customer;
        }
        else if (ResellerId.HasValue)
        {
            User.Role = UserRole.Reseller;
        }
        else if (CustomerId.HasValue)
        {
            User.Role = UserRole.Customer;
        }
        else
        {
            User.Role = UserRole.CSP;
        }
    }
}
