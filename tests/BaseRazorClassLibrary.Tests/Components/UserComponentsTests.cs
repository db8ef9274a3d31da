/*
 * Drives the AddUser and DeleteUser Razor components through bUnit against a seeded API. The tests
 * check modal titles, alert texts, the requests the API received and the raised callbacks. Each
 * test seeds the API through StartApi, opens a component, then acts on its rendered markup.
 * Failures are seeded under an "errors" map keyed by method and path, each with a status code and
 * optionally a type, correlation id or raw body. Fill depends on the form keeping email, first
 * name and last name as its first three form-control inputs, with one select for the group.
 */
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Partials.Users;
using BaseRazorClassLibrary.ViewModels.Users;
using Bunit;
using Microsoft.Extensions.DependencyInjection;

namespace BaseRazorClassLibrary.Tests.Components;

public class UserComponentsTests : ComponentTestContext
{
    /// <summary>
    /// The logged-in user's id, written into the nameid claim of every seed.
    /// </summary>
    private static readonly Guid LoggedUserId = Guid.Parse("0b6f2a39-1c11-4cf3-9d0c-5f4f6b0e7a01");
    /// <summary>
    /// Id of the Admins group: Fill selects it, and the edit tests put it on the user's groups.
    /// </summary>
    private static readonly Guid AdminsId = Guid.Parse("9a000000-0000-4000-8000-000000000001");

    /// <summary>
    /// Builds the seed: a csp user holding User.View and User.Create, plus two groups. The $$ raw
    /// string keeps single braces as JSON and interpolates only doubled ones. The extra text lands
    /// inside the top-level object after the groups, so callers begin it with a comma.
    /// </summary>
    private static string Seed(string extra = "") => $$"""
        { "claims": { "role": "csp", "nameid": "{{LoggedUserId}}", "Permissions": [ "User.View", "User.Create" ] },
          "/v1/users/groups": [ { "id": "{{AdminsId}}", "name": "Admins" }, { "id": "9a000000-0000-4000-8000-000000000002", "name": "Sales" } ]
          {{extra}} }
        """;

    /// <summary>
    /// Renders AddUser with its updated callback and reseller id, then opens the modal: a null user
    /// opens it for adding, a filled one for editing.
    /// </summary>
    private IRenderedComponent<AddUser> OpenAddUser(UserViewModel? user, Action? updated = null, Guid? resellerId = null)
    {
        var cut = Render<AddUser>(p => p.Add(x => x.UserUpdatedEventCallback, () => updated?.Invoke()).Add(x => x.ResellerId, resellerId));
        // OpenModal runs on the renderer's dispatcher and is awaited synchronously. The Render
        // that follows makes the opened modal's markup visible to Find.
        cut.InvokeAsync(() => cut.Instance.OpenModal(user, false)).GetAwaiter().GetResult();
        cut.Render();
        return cut;
    }

    private static void Fill(IRenderedComponent<AddUser> cut, string email, string firstName, string lastName)
    {
        // Inputs are addressed by position, so reordering the form's fields breaks every test that
        // calls Fill.
        cut.FindAll("input.form-control")[0].Change(email);
        cut.FindAll("input.form-control")[1].Change(firstName);
        cut.FindAll("input.form-control")[2].Change(lastName);
        // Picks the Admins group by its id value.
        cut.Find("select").Change(AdminsId.ToString());
    }

    [Fact]
    public async Task AddUser_creates_a_csp_user_and_raises_its_callback_when_the_success_is_closed()
    {
        var api = StartApi(Seed());
        var updated = false;
        var cut = OpenAddUser(null, () => updated = true);
        // A null user gives the add title.
        Assert.Equal("Add contact", cut.Find("h3.modal-title").TextContent.Trim());

        Fill(cut, "ana@contoso.com", "Ana", "Silva");
        cut.Find("form").Submit();

        cut.WaitForAssertion(() => Assert.Equal("User added successfully!", cut.Find(".swal2-html-container").TextContent.Trim()));
        // The posted body sits first in the array stored under the POST route and carries the
        // email, the chosen group's name and the logged-in user's csp role.
        var posted = api.Api.Get("/v1/csp/users")![0]!;
        Assert.Equal(("ana@contoso.com", "Admins", "csp"), (posted["email"]!.ToString(), posted["groups"]![0]!["name"]!.ToString(), posted["role"]!["name"]!.ToString()));

        // The callback fires only once the success alert is confirmed, and confirming removes the
        // alert.
        await cut.Find("button.swal2-confirm").ClickAsync(new());
        Assert.True(updated);
        Assert.Empty(cut.FindAll(".swal2-container"));
    }

    [Fact]
    public void AddUser_edits_a_user_with_a_patch_to_its_email()
    {
        var api = StartApi(Seed());
        // A Reseller user, with a reseller id handed to the component, so the edit goes out with
        // resellerId in the query.
        var user = new UserViewModel { Id = Guid.NewGuid(), Email = "rui@contoso.com", FirstName = "Rui", LastName = "Costa", Role = UserRole.Reseller, Groups = new List<GroupViewModel> { new() { Id = AdminsId } } };
        var resellerId = Guid.NewGuid();
        var cut = OpenAddUser(user, resellerId: resellerId);
        Assert.Equal("Edit contact", cut.Find("h3.modal-title").TextContent.Trim());

        // Only the first name changes; the PATCH is addressed by the unchanged email.
        cut.FindAll("input.form-control")[1].Change("Rúben");
        cut.Find("form").Submit();

        cut.WaitForAssertion(() => Assert.Equal("User edited successfully!", cut.Find(".swal2-html-container").TextContent.Trim()));
        Assert.Contains($"PATCH /v1/users/rui@contoso.com?resellerId={resellerId}", api.Requests);
        Assert.Equal("Rúben", api.Api.Get("/v1/users/rui@contoso.com")!["firstName"]!.ToString());
    }

    [Fact]
    public void AddUser_shows_its_localized_error_with_the_apis_correlation_id()
    {
        // A 409 with an error type and correlation id: the alert shows the localized add error and
        // appends the correlation id.
        StartApi(Seed(""", "errors": { "POST /v1/csp/users": { "statusCode": 409, "type": "EntityAlreadyExistsException", "correlationId": "corr-42" } }"""));
        var cut = OpenAddUser(null);

        Fill(cut, "ana@contoso.com", "Ana", "Silva");
        cut.Find("form").Submit();

        cut.WaitForAssertion(() => Assert.Contains("Some error while adding the user.", cut.Find(".swal2-html-container").TextContent));
        Assert.Contains("corr-42", cut.Find(".swal2-html-container").TextContent);
    }

    [Fact]
    public void AddUser_shows_its_localized_error_when_the_api_sends_no_error_body()
    {
        var user = new UserViewModel { Id = Guid.NewGuid(), Email = "rui@contoso.com", FirstName = "Rui", LastName = "Costa", Role = UserRole.CSP, Groups = new List<GroupViewModel> { new() { Id = AdminsId } } };
        // Neither failure carries a JSON error body (the POST returns HTML, the PATCH an empty
        // body), so each alert holds only the localized text, which the exact Trim comparison
        // checks.
        StartApi(Seed(""", "errors": { "POST /v1/csp/users": { "statusCode": 502, "body": "<html>Bad gateway</html>" }, "PATCH /v1/users/rui@contoso.com": { "statusCode": 500, "body": "" } }"""));

        var cut = OpenAddUser(null);
        Fill(cut, "ana@contoso.com", "Ana", "Silva");
        cut.Find("form").Submit();
        cut.WaitForAssertion(() => Assert.Equal("Some error while adding the user.", cut.Find(".swal2-html-container").TextContent.Trim()));

        // A second AddUser rendered in the same context is opened for editing and submitted
        // unchanged, so it hits the seeded PATCH failure.
        cut = OpenAddUser(user);
        cut.Find("form").Submit();
        cut.WaitForAssertion(() => Assert.Equal("Error editing the user!", cut.Find(".swal2-html-container").TextContent.Trim()));
    }

    [Fact]
    public void AddUser_keeps_an_empty_required_field_with_its_message_and_sends_nothing()
    {
        var api = StartApi(Seed());
        var cut = OpenAddUser(null);

        // An empty first name fails validation before any request, so the API sees no POST.
        Fill(cut, "ana@contoso.com", "", "Silva");
        cut.Find("form").Submit();

        Assert.Equal("First name is required.", cut.Find(".validation-message").TextContent);
        Assert.DoesNotContain(api.Requests, r => r.StartsWith("POST"));
    }

    [Fact]
    public void AddUser_without_User_Create_goes_to_Forbidden()
    {
        // The claims lack User.Create, so opening the modal sends the user to /Forbidden instead.
        StartApi($$"""{ "claims": { "role": "csp", "nameid": "{{LoggedUserId}}", "Permissions": [ "User.View" ] }, "/v1/users/groups": [] }""");

        OpenAddUser(null);

        Assert.EndsWith("/Forbidden", Services.GetRequiredService<Microsoft.AspNetCore.Components.NavigationManager>().Uri);
    }

    [Fact]
    public async Task DeleteUser_deletes_and_raises_its_callback()
    {
        // No claims are seeded here; the API holds only the user under its email route.
        var api = StartApi("""{ "/v1/users/eva@contoso.com": { "email": "eva@contoso.com" } }""");
        var deleted = false;
        var cut = Render<DeleteUser>(p => p.Add(x => x.UserDeletedEventCallback, () => deleted = true));
        await cut.InvokeAsync(() => cut.Instance.OpenModal(new UserViewModel { Email = "eva@contoso.com", FirstName = "Eva", LastName = "Lopes" }, false));
        cut.Render();

        cut.Find("button.swal2-confirm").Click();

        // The success text includes the user's full name, which is removed before the exact
        // comparison.
        cut.WaitForAssertion(() => Assert.Equal("User deleted successfully!", cut.Find(".swal2-html-container").TextContent.Replace("Eva Lopes", "").Trim()));
        // The delete removed the user's entry from the API.
        Assert.Null(api.Api.Get("/v1/users/eva@contoso.com"));
        // The first confirm ran the delete; this second one closes the success alert and raises
        // the callback.
        await cut.Find("button.swal2-confirm").ClickAsync(new());
        Assert.True(deleted);
    }
}
