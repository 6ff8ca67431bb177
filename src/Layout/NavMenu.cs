/*
 * Renders the site's navigation bar as a Blazor component: a logo, a hamburger button that shows
 * or hides the link list, and a list of links that depends on the visitor's login state and role.
 * On initialization the component reads the stored phone number. A number means the visitor is
 * logged in. It then asks the user service for its configuration and flags the visitor as admin
 * only when the configured admin phone matches. Rendering reads the flags set during
 * initialization, the menu-open flag and the shared language setting. The language button flips
 * that setting and reloads the app.
 */
using ClientSide.Services.Class;
using ClientSide.Services.InterFace;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;

namespace ClientSide.Components.Layout
{
    public class NavMenu : ComponentBase
    {
        [Inject] private LocalizationService _Lang { get; set; } = default!;
        [Inject] private NavigationManager _nav { get; set; } = default!;
        [Inject] private IUserService _userservice { get; set; } = default!;
        [Inject] private PhoneNumberService PhoneService { get; set; } = default!;
        private string? phoneNumber = null;
        private bool isMenuOpen = false;
        private bool IsLoggedIn = false;
        private bool IsAdmin = false;

        /// <summary>
        /// Each sequence number is fixed to its position in this method so Blazor's diffing can
        /// match elements between renders. The two login branches use distinct numbers so swapping
        /// branches replaces nodes rather than patching them.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "nav");
            builder.AddAttribute(1, "class", "navbar");
            builder.AddAttribute(2, "b-lao3r7nlgp");

            builder.AddMarkupContent(3, "<div class=\"navbar-logo\" b-lao3r7nlgp><img src=\"Image/logo.png\" alt=\"SL Logo\" b-lao3r7nlgp>\r\n        <span class=\"navbar-title\" b-lao3r7nlgp>Salon Lumina</span></div>\r\n\r\n    \r\n    ");

            builder.OpenElement(4, "button");
            builder.AddAttribute(5, "class", "menu-toggle");
            builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleMenu));
            builder.AddAttribute(7, "b-lao3r7nlgp");
            builder.AddMarkupContent(8, "<span class=\"bar\" b-lao3r7nlgp></span>\r\n        <span class=\"bar\" b-lao3r7nlgp></span>\r\n        <span class=\"bar\" b-lao3r7nlgp></span>");
            builder.CloseElement();

            builder.AddMarkupContent(9, "\r\n\r\n    \r\n    ");

            builder.OpenElement(10, "div");
            // When the menu is closed the class string ends with a trailing space and no "active"
            // class.
            builder.AddAttribute(11, "class", $"navbar-links {(isMenuOpen ? "active" : "")}");
            builder.AddAttribute(12, "b-lao3r7nlgp");

            builder.OpenComponent<NavLink>(13);
            builder.AddComponentParameter(14, "href", "/");
            builder.AddComponentParameter(15, "Match", NavLinkMatch.All);
            builder.AddAttribute(16, "ChildContent", (RenderFragment)((builder2) =>
            {
                builder2.AddContent(17, _Lang["nav-home"]);
            }
            )
            );
            builder.CloseComponent();

            builder.AddMarkupContent(18, "\r\n        ");

            builder.OpenComponent<NavLink>(19);
            builder.AddComponentParameter(20, "href", "/aboutus");
            builder.AddAttribute(21, "ChildContent", (RenderFragment)((builder2) =>
            {
                builder2.AddContent(22, _Lang["nav-About"]);
                
            }
            )
            );
            builder.CloseComponent();
            // On the first render these flags may still hold their defaults, because Blazor
            // renders once while OnInitializedAsync awaits and again after it completes. A
            // logged-in admin can briefly see the menu without the admin link.
            if (IsLoggedIn)
            {
                builder.OpenElement(23, "span");
                builder.AddAttribute(24, "class", "welcome-text");
                builder.AddAttribute(25, "b-lao3r7nlgp");
                builder.AddContent(26, _Lang["nav-Welcome"]);
                builder.AddContent(27, ": ");
                // A logged-in visitor always has a non-null phone number here, since IsLoggedIn is
                // set only in the branch where it was found.
                builder.AddContent(28, phoneNumber);
                builder.CloseElement();

                if(IsAdmin==true)
                {
                    builder.OpenComponent<NavLink>(29);
                    builder.AddComponentParameter(30, "href", "/admin");
                    builder.AddAttribute(31, "ChildContent", (RenderFragment)((builder2) =>
                    {
                        builder2.AddContent(32, _Lang["nav-Admin"]);
                    }
                    )
                    );
                    builder.CloseComponent();
                }
                builder.OpenComponent<NavLink>(33);
                builder.AddComponentParameter(34, "href", "/Settings");
                builder.AddAttribute(35, "ChildContent", (RenderFragment)((builder2) =>
                {
                    builder2.AddContent(36, _Lang["SettingNav"]);
                }
                )
                );

                builder.CloseComponent();

            }
            else
            {
                builder.OpenComponent<NavLink>(37);
                builder.AddComponentParameter(38, "href", "/PhonAuth");
                builder.AddAttribute(39, "ChildContent", (RenderFragment)((builder2) =>
                {
                    builder2.AddContent(40, _Lang["LoginNav"]);
                }
                )
                );

                builder.CloseComponent();
            }
            builder.OpenElement(41, "button");
            builder.AddAttribute(42, "class", "language-toggle");
            builder.AddAttribute(43, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleLanguage));
            builder.AddAttribute(44, "b-lao3r7nlgp");
            // The button is labelled with the language it switches to: Hebrew while Arabic is
            // selected, otherwise Arabic.
            builder.AddContent(45, StaticValues.LangSelected == "ar" ? "עברית" : "عربي");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        protected override async Task OnInitializedAsync()
        {
            // A null result is the only sign of a logged-out visitor; an empty string still counts
            // as logged in.
            phoneNumber = PhoneService.GetPhoneNumber();

            
            if (phoneNumber == null)
            {
                IsLoggedIn = false;
                IsAdmin = false;
               
            }
            else
            {
                IsLoggedIn = true;
                // The admin check needs a network round trip only for logged-in visitors.
                var resconfig = await _userservice.GetConfig();
                // A failed configuration request leaves the visitor a non-admin rather than
                // throwing, and Value is read only after success is confirmed.
                if (resconfig.IsSucceeded && resconfig.Value.AdminPhonNumber == phoneNumber)
                {
                    IsAdmin = true;
                   

                }
                else
                {
                    IsAdmin = false;
                }
            }
            

        }
      
      

        private void ToggleMenu()
        {
            // Only flips the flag; the event callback triggers the re-render that adds or removes
            // the "active" class.
            isMenuOpen = !isMenuOpen;
        }
        private void ToggleLanguage()
        {
            // Any value other than "ar", including an unset one, switches to "ar".
            StaticValues.LangSelected = StaticValues.LangSelected == "ar" ? "he" : "ar";
            _Lang.SetLanguage(StaticValues.LangSelected);
            // A forced full reload to the home page makes every component render again with the
            // new language, not just this menu.
            _nav.NavigateTo("/", forceLoad: true);
        }
    }
}
