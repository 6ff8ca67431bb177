/*
 * Signs a user in by phone using two views, chosen by isVerificationSent. The first view collects
 * a phone number and a name and asks the user service to send a code. The second view collects
 * that code and asks the service to check it. A successful check stores the number through the
 * phone service, then does a full reload to a redirect target, which is used only when it resolves
 * to this site's own host. Sending starts a System.Timers.Timer that lowers countdown once a
 * second and keeps the send button disabled until it runs out; Dispose stops that timer when the
 * component is removed.
 */
using ClientSide.Models;
using ClientSide.Services;
using ClientSide.Services.Class;
using ClientSide.Services.InterFace;
using Domain.Models;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.WebUtilities;
using System.Net.Http.Json;
using System.Text.Json;

namespace ClientSide.Components.Pages
{
    [Route("/PhonAuth")]
    public class PhonAuth : ComponentBase, IDisposable
    {


        [Inject] private LocalizationService Lang { get; set; }
        [Inject] private AlertService _alert { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private PhoneNumberService PhoneService { get; set; }
        [Inject] private IUserService _userservice { get; set; }

        /// <summary>
        /// Where to go after a successful code check. In CheckCode a "redirect" query value in the
        /// current URL replaces it, and either one is used only if IsLocalUrl accepts it.
        /// </summary>
        [Parameter]
        public string RedirectURL { get; set; }


        private string UserInput = "";     // for phone number
        private string UserName = "";      // for username
        private string VerificationCode = "";
        /// <summary>
        /// Seconds left before another code may be requested. StartTimer sets it to 60, and
        /// TimerElapsed lowers it from a timer thread.
        /// </summary>
        private int countdown = 60;
        /// <summary>
        /// False while the resend countdown runs. It then disables the send button and makes
        /// SendValidation refuse with a waiting alert.
        /// </summary>
        private bool canSend = true;

        /// <summary>
        /// Chooses which of the two views BuildRenderTree draws: false for phone and name entry,
        /// true for code entry.
        /// </summary>
        private bool isVerificationSent;
        private string infoMessage = ""; // رسالة خاصة لـ LoginAlert-Info
        /// <summary>
        /// True only during the fixed two-second pause in SendValidation, when the send button
        /// shows the sending label.
        /// </summary>
        private bool _isLoading;

        /// <summary>
        /// Style block written into the page as raw markup on every render. It holds the classes
        /// the render tree uses (page-container, input-box, save-button, change-phone-button,
        /// info-message) plus larger sizes for screens 768px and 1024px wide and up.
        /// </summary>
        private const string PageStyle = @"<style>
    /* ========= خلفية الصفحة بتدرج لوني بسيط ========= */
    html,
    body {
        margin: 0;
        padding: 0;
        height: 100%;
        background: linear-gradient(to bottom right, #ffffff, #f2f2f2);
    }

    /* الحاوية الأساسية للصفحة */
    .page-container {
        width: 100%;
        max-width: 600px;
        margin: 2rem auto;
        min-height: calc(100vh - 4rem);
        display: flex;
        flex-direction: column;
        justify-content: center;
        align-items: center;
        padding: 2rem;
        /* خلفية نصف شفافة فوق التدرج */
        background-color: rgba(255, 255, 255, 0.8);
        border-radius: 12px;
        box-shadow: 0 4px 15px rgba(0, 0, 0, 0.2);
        text-align: center;
        animation: fadeIn 0.8s ease-in-out;
        font-family: 'Segoe UI', Tahoma, Geneva, Verdana, sans-serif;
    }

    h3 {
        color: #333;
        margin-bottom: 1rem;
    }

    /* مدخلات النص */
    .input-box {
        width: 80%;
        padding: 0.8rem;
        font-size: 1.2rem;
        border: 2px solid #ccc;
        border-radius: 6px;
        outline: none;
        transition: border-color 0.3s ease, box-shadow 0.3s ease;
        margin-bottom: 1rem;
        background-color: #fff;
    }

    .input-box:focus {
        border-color: #0078D7;
        box-shadow: 0 0 5px rgba(0, 120, 215, 0.4);
    }

    /* الأزرار */
    .save-button, .change-phone-button {
        padding: 0.8rem 1.5rem;
        font-size: 1.1rem;
        border: none;
        border-radius: 6px;
        cursor: pointer;
        margin: 0.5rem;
        color: #fff;
        background: linear-gradient(to right, #28a745, #218838);
        transition: background 0.3s ease, transform 0.2s ease;
    }

    .save-button:hover, .change-phone-button:hover {
        transform: translateY(-2px);
        background: linear-gradient(to right, #22a03c, #1c6c28);
    }

    /* الرسالة */
    .info-message {
        margin-top: 1rem;
        padding: 0.8rem;
        background-color: #e7f3fe;
        color: #31708f;
        border: 1px solid #bce8f1;
        border-radius: 4px;
        font-size: 1rem;
    }

    /* الحركة */
    @keyframes fadeIn {
        from {
            opacity: 0;
            transform: translateY(-10px);
        }
        to {
            opacity: 1;
            transform: translateY(0);
        }
    }

    /* تحسين الاستجابة لأجهزة التابلت (768px فأعلى) */
    @media (min-width: 768px) {
        .page-container {
            max-width: 70%;
        }

        .input-box {
            width: 60%;
            padding: 1rem;
            font-size: 1.2rem;
        }

        .save-button, .change-phone-button {
            padding: 1rem 2rem;
            font-size: 1.2rem;
        }

        .info-message {
            font-size: 1.1rem;
            padding: 1rem;
        }
    }

    /* تحسين الاستجابة لأجهزة أوسع (1024px فأعلى) */
    @media (min-width: 1024px) {
        .page-container {
            max-width: 50%;
        }

        .input-box {
            width: 50%;
            padding: 1.2rem;
            font-size: 1.3rem;
        }

        .save-button, .change-phone-button {
            padding: 1.2rem 2.5rem;
            font-size: 1.3rem;
        }

        .info-message {
            font-size: 1.2rem;
            padding: 1.2rem;
        }
    }
</style>
";

        /// <summary>
        /// Builds the markup by hand. Each sequence number is fixed to its place in the code so the
        /// renderer can diff one render against the next. The two branches use separate numbers
        /// because they never appear together.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, PageStyle);
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "page-container");

            if (!isVerificationSent)
            {
                builder.OpenElement(3, "h3");
                builder.AddContent(4, Lang["EnterPhon"]);
                builder.CloseElement();

                // حقل رقم الهاتف
                builder.OpenElement(5, "input");
                builder.AddAttribute(6, "placeholder", Lang["placeholder-Exampil"] + ": 0591234567");
                builder.AddAttribute(7, "type", "tel");
                builder.AddAttribute(8, "class", "input-box");
                // Two-way binding: value shows the current text, and the onchange binder writes
                // the committed text back into UserInput. SetUpdatesAttributeName tells the
                // renderer that this event changes value, so the DOM and the field stay in step.
                builder.AddAttribute(9, "value", BindConverter.FormatValue(UserInput));
                builder.AddAttribute(10, "onchange", EventCallback.Factory.CreateBinder(this, value => UserInput = value, UserInput));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();

                // حقل الاسم
                builder.OpenElement(11, "input");
                builder.AddAttribute(12, "placeholder", Lang["placeholder-EnterName"]);
                builder.AddAttribute(13, "type", "text");
                builder.AddAttribute(14, "class", "input-box");
                builder.AddAttribute(15, "value", BindConverter.FormatValue(UserName));
                builder.AddAttribute(16, "onchange", EventCallback.Factory.CreateBinder(this, value => UserName = value, UserName));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();

                builder.OpenElement(17, "div");

                builder.OpenElement(18, "button");
                builder.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SendValidation));
                builder.AddAttribute(20, "class", "save-button");
                // The attribute gets a bool, and Blazor leaves it out when the bool is false, so
                // the button is clickable only while canSend is true.
                builder.AddAttribute(21, "disabled", !canSend);
                // The button has three labels: the sending text during the pause, the send text
                // with the remaining seconds such as "(42)" while the countdown runs, and the
                // plain send text once sending is allowed again.
                if (_isLoading)
                {
                    builder.OpenElement(22, "span");
                    builder.AddContent(23, Lang["Sending"]);
                    builder.CloseElement();
                }
                else if (!canSend)
                {
                    builder.OpenElement(24, "span");
                    builder.AddContent(25, Lang["SendValdCode"]);
                    builder.AddContent(26, " (");
                    builder.AddContent(27, countdown);
                    builder.AddContent(28, ")");
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(29, "span");
                    builder.AddContent(30, Lang["SendValdCode"]);
                    builder.CloseElement();
                }
                builder.CloseElement();

                builder.OpenElement(31, "button");
                // Opens the code view without sending a new code, for a code received earlier;
                // only the empty-field check runs.
                builder.AddAttribute(32, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, UseOldCode));
                builder.AddAttribute(33, "class", "save-button");
                builder.AddContent(34, Lang["Use-BackCode"]);
                builder.CloseElement();

                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(35, "h3");
                builder.AddContent(36, Lang["Set-PhonNumber-Name"]);
                builder.CloseElement();

                builder.OpenElement(37, "div");
                builder.AddAttribute(38, "style", "margin-bottom:1rem;");
                builder.OpenElement(39, "span");
                builder.AddAttribute(40, "style", "font-weight:bold;");
                builder.AddContent(41, Lang["PhonNumber"]);
                builder.CloseElement();
                builder.AddContent(42, " ");
                // Shows the number the code belongs to; CheckCode sends this same UserInput with
                // the typed code.
                builder.AddContent(43, UserInput);
                builder.OpenElement(44, "button");
                // Returns to the first view. UserInput and UserName are kept, so both fields come
                // back filled.
                builder.AddAttribute(45, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ChangePhone));
                builder.AddAttribute(46, "class", "change-phone-button");
                builder.AddContent(47, Lang["PhonNumber-Change"]);
                builder.CloseElement();
                builder.CloseElement();

                // حقل رمز التحقق
                builder.OpenElement(48, "input");
                builder.AddAttribute(49, "placeholder", Lang["placeholder-Code"]);
                builder.AddAttribute(50, "type", "text");
                builder.AddAttribute(51, "class", "input-box");
                builder.AddAttribute(52, "value", BindConverter.FormatValue(VerificationCode));
                builder.AddAttribute(53, "onchange", EventCallback.Factory.CreateBinder(this, value => VerificationCode = value, VerificationCode));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();

                builder.OpenElement(54, "div");
                builder.OpenElement(55, "button");
                builder.AddAttribute(56, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CheckCode));
                builder.AddAttribute(57, "class", "save-button");
                builder.AddContent(58, Lang["ConfirmCode"]);
                builder.CloseElement();
                builder.CloseElement();

                // The notice appears only in the code view and only while infoMessage holds text.
                // SendValidation and UseOldCode set that text, and ChangePhone or a failed send
                // clears it.
                if (!string.IsNullOrWhiteSpace(infoMessage))
                {
                    builder.OpenElement(59, "div");
                    builder.AddAttribute(60, "class", "info-message");
                    builder.AddContent(61, infoMessage);
                    builder.CloseElement();
                }
            }

            builder.CloseElement();
        }


        /// <summary>
        /// Runs the checks in order: the countdown first, then the number format, then empty
        /// fields. Each failure shows an alert and returns before any request is made.
        /// </summary>
        private async Task SendValidation() // للحقل الأول فقط
        {


            if (!canSend)
            {
                _alert.ShowAlert(Lang["LoginAlert-Waiting"], AlertType.Error);
                return;
            }

            // The number must be 05 followed by exactly eight digits, ten characters in all.
            // "0591234567" passes, while "059123456" (nine digits) and "+972591234567" fail.
            if (!System.Text.RegularExpressions.Regex.IsMatch(UserInput, @"^05\d{8}$"))
            {
                _alert.ShowAlert(Lang["LoginAlert"], AlertType.Error);
                return;
            }
            if (string.IsNullOrWhiteSpace(UserInput) || string.IsNullOrWhiteSpace(UserName))
            {
                _alert.ShowAlert(Lang["LoginAlert-InputError"], AlertType.Error);
                return;
            }

            // The request starts here but is awaited only later, so it runs during the pause
            // below. The pause keeps the sending label on screen for at least two seconds even
            // when the reply is quick.
            var apiTask = _userservice.SendValidtion(UserInput, UserName); // Fire the api call without await

            _isLoading = true; // Start loading
            StateHasChanged();
            await Task.Delay(2000); // Your 2-second minimum delay
            _isLoading = false;
            // The view switches to code entry and the countdown starts before the reply is known,
            // so the code field appears right after the pause.
            isVerificationSent = true;
            infoMessage = Lang["LoginAlert-Info"];

            StartTimer();

            StateHasChanged();

            // If the request failed, the view goes back to the first step with an alert. The
            // countdown keeps running, so a new send is possible only after it runs out.
            var result = await apiTask; // Wait for the api call to actually finish (if it already has, this returns instantly) 
            if (!result.IsSucceeded)
            {

                _alert.ShowAlert(Lang["LoginAlert-FaildCodeVal"], AlertType.Error);
                isVerificationSent = false;
                infoMessage = "";

                StateHasChanged();
            }
        }

        /// <summary>
        /// Needs both first-view fields filled, since CheckCode later sends UserInput with the
        /// code.
        /// </summary>
        private void UseOldCode()
        {
            if (string.IsNullOrWhiteSpace(UserInput) || string.IsNullOrWhiteSpace(UserName))
            {
                _alert.ShowAlert(Lang["LoginAlert-InputError"], AlertType.Error);
                return;
            }
            isVerificationSent = true;
            infoMessage = Lang["LoginAlert-Info"];
            StateHasChanged();
        }

        /// <summary>
        /// Sends the phone number from the first view together with the typed code. On success it
        /// stores the number and leaves the page; otherwise it stays and shows an error.
        /// </summary>
        private async Task CheckCode()
        {
            if (string.IsNullOrWhiteSpace(VerificationCode))
            {
                _alert.ShowAlert(Lang["LoginAlert-InputCodeError"], AlertType.Error);
                return;
            }

            var result = await _userservice.CheckCode(UserInput, VerificationCode);
            if (result.IsSucceeded)
            {

                // احفظ في الذاكرة الداخلية
                if (PhoneService.IsPhoneNumberSaved())
                {
                    PhoneService.DeletePhoneNumber();
                }
                // Any earlier number is removed before the new one is saved, so only the verified
                // number stays stored.
                PhoneService.SavePhoneNumber(UserInput);

                // رجّع المستخدم للصفحة اللي جاء منها

                var uri = NavigationManager.ToAbsoluteUri(NavigationManager.Uri);
                // A "redirect" query value wins over the RedirectURL parameter. ParseQuery decodes
                // it, so "/PhonAuth?redirect=%2Forders" gives "/orders".
                if (QueryHelpers.ParseQuery(uri.Query).TryGetValue("redirect", out var redirectUrl))
                {
                    RedirectURL = redirectUrl;
                }
                // An empty target, or one on another host, falls back to the root. forceLoad makes
                // either navigation a full page load rather than an in-app route change.
                if (string.IsNullOrEmpty(RedirectURL) || !IsLocalUrl(RedirectURL))
                {
                    NavigationManager.NavigateTo("/", forceLoad: true);
                }
                else
                {
                    NavigationManager.NavigateTo(RedirectURL, forceLoad: true);
                }
            }
            else
            {
                _alert.ShowAlert(Lang["LoginAlert-ErrorCode"], AlertType.Error);
            }

        }

        private bool IsLocalUrl(string url)
        {
            var baseUri = new Uri(NavigationManager.BaseUri);
            if (!Uri.TryCreate(baseUri, url, out var target))
            {
                return false;
            }
            return string.Equals(
                target.GetLeftPart(UriPartial.Authority),
                baseUri.GetLeftPart(UriPartial.Authority),
                StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Only switches views; the countdown and its disabled send button are left as they are.
        /// </summary>
        private void ChangePhone()
        {
            isVerificationSent = false;
            infoMessage = "";
        }

        /// <summary>
        /// Null before the first send and after a countdown ends; StartTimer, TimerElapsed and
        /// Dispose each stop and dispose it.
        /// </summary>
        private System.Timers.Timer resendTimer;

        /// <summary>
        /// An existing timer is stopped and disposed first. Otherwise two timers would both lower
        /// countdown, and it would run down twice as fast.
        /// </summary>
        private void StartTimer()
        {
            canSend = false;
            countdown = 60;

            // Dispose old timer first
            if (resendTimer != null)
            {
                resendTimer.Stop();
                resendTimer.Dispose();
            }

            resendTimer = new System.Timers.Timer(1000); // 1 second interval
            resendTimer.Elapsed += TimerElapsed;
            resendTimer.AutoReset = true;
            resendTimer.Start();
        }

        /// <summary>
        /// Runs on a thread-pool thread, so renders go through InvokeAsync onto the component's
        /// dispatcher. Counting from 60, the first 60 ticks bring countdown to 0, and the 61st
        /// re-enables sending and removes the timer, about 61 seconds after the send.
        /// </summary>
        private void TimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (countdown > 0)
            {
                countdown--;
                InvokeAsync(StateHasChanged);
            }
            else
            {
                canSend = true;
                resendTimer?.Stop();
                resendTimer?.Dispose();
                resendTimer = null;
                InvokeAsync(StateHasChanged);
            }
        }

        /// <summary>
        /// Stops the countdown when the component is removed, so no later tick asks a removed
        /// component to render.
        /// </summary>
        public void Dispose()
        {
            if (resendTimer != null)
            {
                resendTimer.Stop();
                resendTimer.Dispose();
            }
        }


    }
}
