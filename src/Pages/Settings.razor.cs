/*
 * Renders a settings page at /Settings with two clickable rows, one that deletes the account and
 * one that logs out, followed by fixed credits markup and a style block. The render tree is built
 * by hand, and each row's click is wired to a private handler through EventCallback, so Blazor
 * re-renders the component after the handler's task finishes. Both handlers use the phone number
 * held by PhoneService: logout clears it, and deletion sends it to the user service and clears it
 * only on success. Deletion takes two clicks, tracked in ClickCount.
 */
using ClientSide.Services.Class;
using ClientSide.Services.InterFace;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace ClientSide.Components.Pages;

[Route("/Settings")]
public class Settings : ComponentBase
{
    [Inject]
    private NavigationManager _nav { get; set; }
    [Inject]
    private LocalizationService _Lang { get; set; }
    [Inject]
    private AlertService _alert { get; set; }
    [Inject]
    private PhoneNumberService PhoneService { get; set; }
    [Inject]
    private IUserService userService { get; set; }
    /// <summary>
    /// Confirmation state for the delete row: 0 means unarmed and 1 means the next click deletes.
    /// DeleteAccount sets it back to 0 after each attempt.
    /// </summary>
    private int ClickCount;

    private const string CreditsMarkup =
        "<div class=\"developer-rights\">\r\n    &copy; حقوق المبرمج: سامر حداد\r\n    | " +
        "<a href=\"https://www.google.com\" target=\"_blank\" rel=\"noopener noreferrer\" class=\"policy-link\">سياسة الخصوصية</a></div>\r\n\r\n";

    private const string PageStyles = @"<style>
    .settings-container {
        background-color: #fff;
        color: #000;
        padding: 2rem;
        border-radius: 16px;
        max-width: 600px;
        margin: auto;
        box-shadow: 0 4px 12px rgba(0, 0, 0, 0.1);
        font-family: 'Segoe UI', sans-serif;
    }

    .title {
        text-align: center;
        font-size: 28px;
        margin-bottom: 2rem;
        border-bottom: 1px solid #ccc;
        padding-bottom: 1rem;
    }

    .setting-item {
        display: flex;
        align-items: center;
        gap: 12px;
        background-color: #f4f4f4;
        padding: 1rem;
        border-radius: 12px;
        margin-bottom: 1rem;
        cursor: pointer;
        transition: background-color 0.2s ease;
    }

    .setting-item:hover {
        background-color: #e0e0e0;
    }

    .setting-item.danger {
        background-color: #ffecec;
        color: #b00020;
    }

    .setting-item.danger:hover {
        background-color: #ffd4d4;
    }

    .icon {
        font-size: 1.5rem;
    }

    /* Modal */
    .modal-overlay {
        position: fixed;
        inset: 0;
        background-color: rgba(0, 0, 0, 0.5);
        display: flex;
        align-items: center;
        justify-content: center;
        z-index: 9999;
    }

    .modal {
        background-color: #fff;
        padding: 2rem;
        border-radius: 16px;
        width: 90%;
        max-width: 400px;
        text-align: center;
        box-shadow: 0 6px 16px rgba(0, 0, 0, 0.25);
    }

    .modal-buttons {
        margin-top: 1.5rem;
        display: flex;
        justify-content: space-around;
    }

    .confirm-btn, .cancel-btn {
        padding: 0.5rem 1.5rem;
        border: none;
        border-radius: 8px;
        font-size: 1rem;
        cursor: pointer;
    }

    .confirm-btn {
        background-color: #b00020;
        color: white;
    }

    .cancel-btn {
        background-color: #ccc;
        color: #000;
    }

    .confirm-btn:hover {
        background-color: #a0001a;
    }

    .cancel-btn:hover {
        background-color: #bbb;
    }

    .developer-rights {
        text-align: center;
        font-size: 0.8rem;
        color: #999;
        margin-top: 2rem;
    }

    .policy-link {
        color: #555;
        text-decoration: underline;
        margin-right: 5px;
        transition: color 0.2s ease;
    }

    .policy-link:hover {
        color: #000;
    }
</style>";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers 0 to 22 are fixed per source position so Blazor's diffing can match
        // frames between renders; reusing or reordering them would make later updates mismatch.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "settings-container");

        builder.OpenElement(2, "h1");
        builder.AddAttribute(3, "class", "title");
        // AddContent HTML-encodes the localized text, while AddMarkupContent on the next line
        // inserts its string as raw markup.
        builder.AddContent(4, _Lang["Settings-Title"]);
        builder.AddMarkupContent(5, " - هاير بيلو");
        builder.CloseElement();
        builder.AddMarkupContent(6, "\r\n\r\n    ");

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "setting-item danger");
        builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteAccount));
        builder.AddMarkupContent(10, "<span class=\"icon\">❌</span>\r\n        ");
        builder.OpenElement(11, "span");
        builder.AddContent(12, _Lang["DeleteAccount"]);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(13, "\r\n\r\n\r\n    ");

        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "setting-item");
        builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Logout));
        builder.AddMarkupContent(17, "<span class=\"icon\">🔓</span>\r\n        ");
        builder.OpenElement(18, "span");
        builder.AddContent(19, _Lang["Logout"]);
        builder.CloseElement();
        builder.CloseElement();

        // Closes the settings-container div, so the credits and the style block below render as
        // its siblings rather than inside the card.
        builder.CloseElement();
        builder.AddMarkupContent(20, "\r\n\r\n");
        builder.AddMarkupContent(21, CreditsMarkup);
        builder.AddMarkupContent(22, PageStyles);
    }

    private async Task DeleteAccount()
    {
        // The first click only arms the confirmation and shows an info alert; nothing is deleted
        // until a second click.
        if (ClickCount == 0)
        {
            ClickCount++;
            _alert.ShowAlert("", AlertType.Info);
            return;
        }
        var phoneNumber = PhoneService.GetPhoneNumber();
        // With no stored phone number no request is sent, and the method falls through to reset
        // the counter, so the user must click twice again.
        if (phoneNumber != null)
        {
            var result = await userService.DeleteAccount(phoneNumber);
            if (result.IsSucceeded)
            {
                // The stored number is cleared only after the service reports success, so a failed
                // delete leaves it in place.
                PhoneService.DeletePhoneNumber();
                _alert.ShowAlert(_Lang["DeleteSuccess"], AlertType.Info);
                // forceLoad is false here, so the app navigates client-side without reloading the
                // page.
                _nav.NavigateTo("/", false);
            }
            else _alert.ShowAlert(_Lang["DeleteFail"], AlertType.Info);
        }
        // Reached after success, failure or a missing number, so every later attempt again needs
        // two clicks.
        ClickCount = 0;
    }

    private async Task Logout()
    {
        // Logout makes no server call; it clears the stored phone number, and the forceLoad true
        // navigation below reloads the app from the root, discarding in-memory component state.
        PhoneService.DeletePhoneNumber();
        _alert.ShowAlert(_Lang["LogoutSuccess"], AlertType.Info);
        _nav.NavigateTo("/", true);
        await Task.Delay(100);
    }
}
