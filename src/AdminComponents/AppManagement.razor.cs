/*
 * Blazor page routed at /appmanagement, with its render tree written by hand. One card finds a
 * user by phone number and toggles that user's ban; the other picks a barber and sets or stops
 * that barber's break. BuildRenderTree calls the two card renderers, which only read private
 * fields. The async button handlers call the injected services and write those same fields, and
 * the component re-renders after each handler so the results appear. OnInitializedAsync loads the
 * barber list that fills the select, and successful handlers patch that list or the found user in
 * place rather than fetching again.
 */
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ClientSide.Services.Class;
using ClientSide.Services.InterFace;

namespace ClientSide.Components.AdminComponents
{
    [Route("/appmanagement")]
    public class AppManagement : ComponentBase
    {
        /// <summary>
        /// Used both to format the bound value and to parse it back, so what the datetime-local
        /// input shows and what it returns round-trip through the same pattern under the invariant
        /// culture.
        /// </summary>
        private const string DateTimeBindFormat = "yyyy-MM-ddTHH:mm:ss";
        /// <summary>
        /// Applied to the barber's stored break times; since no culture is passed to ToString, the
        /// "/" in the pattern becomes the current culture's date separator.
        /// </summary>
        private const string BreakDisplayFormat = "dd/MM/yyyy HH:mm";

        /// <summary>
        /// Injected properties are filled by the framework before OnInitializedAsync runs, which is
        /// the first place they are used.
        /// </summary>
        [Inject]
        private IBarberService _BarberService { get; set; }

        [Inject]
        private IUserService UserService { get; set; }
        [Inject]
        private PhoneNumberService _phonNumberS { get; set; }

        /// <summary>
        /// Written only by the input's change binder and read by SearchUser; it stays null until
        /// something is typed.
        /// </summary>
        private string searchPhoneNumber;
        /// <summary>
        /// Non-null means a search succeeded, and the user card is rendered; SearchUser sets it
        /// back to null on a failed search so an older result is not shown next to the error.
        /// </summary>
        private Domain.DatabaseModels.UserModel user;
        /// <summary>
        /// Shared by initialization, SearchUser and ToggleBan, so whichever writes last wins; it is
        /// shown in the user card when it is not blank.
        /// </summary>
        private string errorMessage;

        // قائمة الحلاقين التي سيتم جلبها
        private List<Domain.DatabaseModels.BarberModel> barberList = new List<Domain.DatabaseModels.BarberModel>();
        /// <summary>
        /// Zero matches the value of the placeholder option, so it means that no barber is chosen;
        /// the break details and the guards in SetBreak and RemoveBreak all test for it.
        /// </summary>
        private int selectedBarberId = 0;
        /// <summary>
        /// Nullable so that SetBreak can tell an unset input from a chosen time. These two fields
        /// are not cleared when another barber is picked, so times typed for one barber stay in the
        /// inputs for the next.
        /// </summary>
        private DateTime? startBreak;
        private DateTime? endBreak;
        /// <summary>
        /// Feedback line for the break card only, kept apart from errorMessage; each break handler
        /// clears it first so an old message does not linger.
        /// </summary>
        private string breakMessage = "";

        /// <summary>
        /// The sequence numbers passed to the builder are fixed literals per source position, which
        /// lets the renderer diff one render against the next. Keep them as constants that rise
        /// through the code, including across the two helper methods (55 sits between them and 117
        /// follows).
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // PageTitle takes its text as a ChildContent fragment, so the title is passed as a
            // RenderFragment lambda rather than as a plain string attribute.
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder => titleBuilder.AddMarkupContent(2, "إدارة التطبيق")));
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\r\n\r\n");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "app-management");
            RenderUserManagement(builder);
            builder.AddMarkupContent(55, "\r\n\r\n    \r\n    ");
            RenderBreakManagement(builder);
            builder.CloseElement();

            builder.AddMarkupContent(117, "\r\n\r\n\r\n");
            // The style block is emitted as raw markup after the main div, so its selectors must
            // stay in step with the class names set in the render methods.
            builder.AddMarkupContent(118, PageStyle);
        }

        /// <summary>
        /// Renders the search input and button, then an error line if there is one, then the found
        /// user's details and ban button when user is set.
        /// </summary>
        private void RenderUserManagement(RenderTreeBuilder builder)
        {
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "card user-management");
            builder.AddMarkupContent(8, "<h2><i class=\"fa fa-user\"></i> إدارة المستخدم</h2>\r\n        ");

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "input-group");
            builder.OpenElement(11, "input");
            builder.AddAttribute(12, "type", "text");
            builder.AddAttribute(13, "placeholder", "ادخل رقم الهاتف");
            builder.AddAttribute(14, "value", BindConverter.FormatValue(searchPhoneNumber));
            // The binder writes searchPhoneNumber on the change event, so the field updates when
            // the input commits, for example on losing focus as the search button is clicked, not
            // on every keystroke.
            builder.AddAttribute(15, "onchange", EventCallback.Factory.CreateBinder(this, value => searchPhoneNumber = value, searchPhoneNumber));
            // Marks value as the attribute the onchange handler keeps updated, so the renderer
            // keeps the browser's current input value in sync during diffing.
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.AddMarkupContent(16, "\r\n            ");
            builder.OpenElement(17, "button");
            builder.AddAttribute(18, "class", "search-btn");
            builder.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SearchUser));
            builder.AddMarkupContent(20, "<i class=\"fa fa-search\"></i>");
            builder.CloseElement();
            builder.CloseElement();

            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                builder.OpenElement(21, "p");
                builder.AddAttribute(22, "class", "error");
                builder.AddContent(23, errorMessage);
                builder.CloseElement();
            }

            // The whole card depends on a successful search; after a failed search user is null
            // and only the error shows.
            if (user != null)
            {
                builder.OpenElement(24, "div");
                builder.AddAttribute(25, "class", "user-card");
                builder.OpenElement(26, "div");
                builder.AddAttribute(27, "class", "user-info");

                builder.OpenElement(28, "p");
                builder.AddMarkupContent(29, "<i class=\"fa fa-phone\"></i>");
                builder.OpenElement(30, "span");
                builder.AddContent(31, user.PhoneNumber);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(32, "\r\n                    ");

                builder.OpenElement(33, "p");
                builder.AddMarkupContent(34, "<i class=\"fa fa-id-badge\"></i>");
                builder.OpenElement(35, "span");
                builder.AddContent(36, user.Name);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(37, "\r\n                    ");

                builder.OpenElement(38, "p");
                builder.AddMarkupContent(39, "<i class=\"fa fa-key\"></i>");
                builder.OpenElement(40, "span");
                builder.AddContent(41, user.Code);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(42, "\r\n                    ");

                builder.OpenElement(43, "p");
                builder.OpenElement(44, "i");
                // The icon class is rebuilt on each render from IsBanned, so flipping that flag in
                // ToggleBan swaps the icon, the status text and the button label together.
                builder.AddAttribute(45, "class", "fa " + (user.IsBanned ? "fa-ban" : "fa-check"));
                builder.CloseElement();
                builder.AddMarkupContent(46, "\r\n                        ");
                builder.OpenElement(47, "span");
                builder.AddMarkupContent(48, "الحالة: ");
                builder.AddContent(49, user.IsBanned ? "محظور" : "فعال");
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();
                builder.AddMarkupContent(50, "\r\n                ");
                builder.OpenElement(51, "button");
                builder.AddAttribute(52, "class", "action-btn toggle-ban-btn");
                builder.AddAttribute(53, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleBan));
                builder.AddContent(54, user.IsBanned ? "إلغاء الحظر" : "حظر المستخدم");
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Renders the barber select, then a branch on the chosen barber's IsInBreak: break details
        /// with a stop button, or two time inputs with a set button. The break message is shown
        /// below in either case.
        /// </summary>
        private void RenderBreakManagement(RenderTreeBuilder builder)
        {
            builder.OpenElement(56, "div");
            builder.AddAttribute(57, "class", "card barber-break-management");
            builder.AddMarkupContent(58, "<h2><i class=\"fa fa-cut\"></i> إدارة استراحة الحلاق</h2>\r\n        ");

            builder.OpenElement(59, "div");
            builder.AddAttribute(60, "class", "input-group");
            builder.OpenElement(61, "select");
            builder.AddAttribute(62, "value", BindConverter.FormatValue(selectedBarberId));
            // The binder converts the option's string value back to an int so it can be compared
            // with barber ids; the placeholder option's "0" turns back into the no-selection
            // value.
            builder.AddAttribute(63, "onchange", EventCallback.Factory.CreateBinder(this, value => selectedBarberId = value, selectedBarberId));
            builder.SetUpdatesAttributeName("value");
            builder.OpenElement(64, "option");
            builder.AddAttribute(65, "value", "0");
            builder.AddMarkupContent(66, "اختر الحلاق");
            builder.CloseElement();
            // Sequence numbers 67 to 69 repeat for each option because they mark one source
            // position; with no key set, options are matched by position when the list changes.
            foreach (var barberItem in barberList)
            {
                builder.OpenElement(67, "option");
                builder.AddAttribute(68, "value", barberItem.Id);
                builder.AddContent(69, barberItem.Name);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            // Nothing below the select is drawn until a real barber is chosen. If the chosen id is
            // not in barberList, FirstOrDefault returns null and the section stays empty too.
            if (selectedBarberId != 0)
            {
                var barber = barberList.FirstOrDefault(b => b.Id == selectedBarberId);
                if (barber != null)
                {
                    // IsInBreak alone decides the branch. RemoveBreak only clears this flag, so
                    // stale StartBreak and EndBreak values on the barber are never shown.
                    if (barber.IsInBreak)
                    {
                        builder.OpenElement(70, "div");
                        builder.AddAttribute(71, "class", "break-details");

                        builder.OpenElement(72, "p");
                        builder.AddMarkupContent(73, "الحلاق ");
                        builder.OpenElement(74, "strong");
                        builder.AddContent(75, barber.Name);
                        builder.CloseElement();
                        builder.AddMarkupContent(76, " في استراحة");
                        builder.CloseElement();
                        builder.AddMarkupContent(77, "\r\n                        ");

                        builder.OpenElement(78, "p");
                        builder.AddMarkupContent(79, "من: ");
                        builder.OpenElement(80, "strong");
                        builder.AddContent(81, barber.StartBreak.ToString(BreakDisplayFormat));
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.AddMarkupContent(82, "\r\n                        ");

                        builder.OpenElement(83, "p");
                        builder.AddMarkupContent(84, "إلى: ");
                        builder.OpenElement(85, "strong");
                        builder.AddContent(86, barber.EndBreak.ToString(BreakDisplayFormat));
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.AddMarkupContent(87, "\r\n                        ");

                        builder.OpenElement(88, "button");
                        builder.AddAttribute(89, "class", "action-btn");
                        builder.AddAttribute(90, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, RemoveBreak));
                        builder.AddMarkupContent(91, "إيقاف الاستراحة");
                        builder.CloseElement();

                        builder.CloseElement();
                    }
                    else
                    {
                        builder.OpenElement(92, "div");
                        builder.AddAttribute(93, "class", "input-group");
                        builder.AddMarkupContent(94, "<label>من:</label>\r\n                        ");
                        builder.OpenElement(95, "input");
                        builder.AddAttribute(96, "type", "datetime-local");
                        builder.AddAttribute(97, "class", "input-box");
                        builder.AddAttribute(98, "value", BindConverter.FormatValue(startBreak, DateTimeBindFormat, CultureInfo.InvariantCulture));
                        // The same format and culture are used here as in FormatValue above, so a
                        // value the input sends back parses into startBreak. The end input below
                        // mirrors this for endBreak.
                        builder.AddAttribute(99, "onchange", EventCallback.Factory.CreateBinder(this, value => startBreak = value, startBreak, DateTimeBindFormat, CultureInfo.InvariantCulture));
                        builder.SetUpdatesAttributeName("value");
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.AddMarkupContent(100, "\r\n                    ");

                        builder.OpenElement(101, "div");
                        builder.AddAttribute(102, "class", "input-group");
                        builder.AddMarkupContent(103, "<label>إلى:</label>\r\n                        ");
                        builder.OpenElement(104, "input");
                        builder.AddAttribute(105, "type", "datetime-local");
                        builder.AddAttribute(106, "class", "input-box");
                        builder.AddAttribute(107, "value", BindConverter.FormatValue(endBreak, DateTimeBindFormat, CultureInfo.InvariantCulture));
                        builder.AddAttribute(108, "onchange", EventCallback.Factory.CreateBinder(this, value => endBreak = value, endBreak, DateTimeBindFormat, CultureInfo.InvariantCulture));
                        builder.SetUpdatesAttributeName("value");
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.AddMarkupContent(109, "\r\n                    ");

                        builder.OpenElement(110, "button");
                        builder.AddAttribute(111, "class", "action-btn");
                        builder.AddAttribute(112, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SetBreak));
                        builder.AddMarkupContent(113, "تعيين الاستراحة");
                        builder.CloseElement();
                    }
                }
            }

            // Checked after the barber branch, so validation and service messages show even when
            // no barber is selected, as happens with SetBreak's first guard.
            if (!string.IsNullOrEmpty(breakMessage))
            {
                builder.OpenElement(114, "p");
                builder.AddAttribute(115, "class", "info-message");
                builder.AddContent(116, breakMessage);
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// barberList starts as an empty list, so the render that can happen before these awaits
        /// finish shows only the placeholder option instead of failing on null.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Only the failure comment of the config call is used. If the barber list call also
            // fails, its comment replaces this one, because both write errorMessage.
            var UserResponse = await UserService.GetConfig();
            if (!UserResponse.IsSucceeded)
            {
                errorMessage = UserResponse.Comment;
            }
            var response = await _BarberService.GetBarberListAsync();
            if (response.IsSucceeded)
            {
                barberList = response.Value;
            }
            else
            {
                errorMessage = response.Comment;
            }
        }

        /// <summary>
        /// The error is cleared first so a previous failure does not remain after a successful
        /// search. On failure user is nulled, so the card and the error never show together.
        /// </summary>
        private async Task SearchUser()
        {
            errorMessage = string.Empty;
            var response = await UserService.GetUserByPhonNumber(searchPhoneNumber);
            if (response.IsSucceeded)
            {
                user = response.Value;
            }
            else
            {
                errorMessage = response.Comment;
                user = null;
            }
        }


        /// <summary>
        /// Returns early when no user is shown, since the request needs the found user's phone
        /// number as its target.
        /// </summary>
        private async Task ToggleBan()
        {
            if (user == null) return;

            // The request carries two numbers: one read from the injected phone number service,
            // and the number of the user being banned or unbanned.
            var dto = new Domain.DataTransfareObject.ToogleBanDto
            {
                LocalPhonNumber = _phonNumberS.GetPhoneNumber(),
                BanPhonNumber = user.PhoneNumber
            };

            var response = await UserService.ToogleBan(dto);
            if (response.IsSucceeded)
            {
                // The local flag is flipped only after the service reports success, so the card
                // reflects the result without another search. A failure leaves the flag as it was
                // and shows the comment instead.
                user.IsBanned = !user.IsBanned;
            }
            else
            {
                errorMessage = response.Comment;
            }
        }

        // دمج عملية تعيين الاستراحة وتحديث القائمة المحلية
        private async Task SetBreak()
        {
            // Validation runs in order and stops at the first failure: barber chosen, both times
            // set, then start before end. For example, a start of 10:00 and an end of 09:30 fails
            // the third check, and equal times fail it too because the test is >=.
            breakMessage = "";
            if (selectedBarberId == 0)
            {
                breakMessage = "يرجى اختيار الحلاق.";
                return;
            }
            if (!startBreak.HasValue || !endBreak.HasValue)
            {
                breakMessage = "يرجى تحديد وقت البداية والنهاية للاستراحة.";
                return;
            }
            if (startBreak.Value >= endBreak.Value)
            {
                breakMessage = "يجب أن يكون وقت البداية قبل وقت النهاية.";
                return;
            }

            // The validated values are copied into the request here, and the success path below
            // reads them back from this object.
            var dto = new Domain.DataTransfareObject.CreateBarberBreak
            {
                BarberId = selectedBarberId,
                StartBreak = startBreak.Value,
                EndBreak = endBreak.Value
            };

            var response = await _BarberService.SetBarberBreak(dto);
            if (response.IsSucceeded)
            {
                breakMessage = "تم تعيين الاستراحة بنجاح.";
                // تحديث الكائن المحلي في القائمة بعد النجاح
                // The request's own barber and times, since the admin may pick another meanwhile.
                var barber = barberList.FirstOrDefault(b => b.Id == dto.BarberId);
                if (barber != null)
                {
                    // Setting these fields on the list entry is what makes the next render switch
                    // from the time inputs to the break details for this barber.
                    barber.IsInBreak = true;
                    barber.StartBreak = dto.StartBreak;
                    barber.EndBreak = dto.EndBreak;
                }
            }
            else
            {
                breakMessage = response.Comment;
            }
        }

        /// <summary>
        /// Id 0 is the placeholder option, so it is rejected before any request is sent.
        /// </summary>
        private async Task RemoveBreak()
        {
            breakMessage = "";
            if (selectedBarberId == 0)
            {
                breakMessage = "يرجى اختيار الحلاق.";
                return;
            }

            var dto = new Domain.DataTransfareObject.RemoveBarberBreak
            {
                BarberId = selectedBarberId
            };

            var response = await _BarberService.RemoveBarberBreak(dto);
            if (response.IsSucceeded)
            {
                breakMessage = "تم إيقاف الاستراحة بنجاح.";
                // تحديث الكائن المحلي في القائمة بعد النجاح
                var barber = barberList.FirstOrDefault(b => b.Id == dto.BarberId);
                if (barber != null)
                {
                    // Only the flag is cleared; the stored times stay on the object but are
                    // hidden, because the details branch needs IsInBreak.
                    barber.IsInBreak = false;
                }
            }
            else
            {
                breakMessage = response.Comment;
            }
        }

        /// <summary>
        /// Holds the page's CSS as one string, emitted raw after the component's content by
        /// BuildRenderTree.
        /// </summary>
        private const string PageStyle = "<style>\r\n    /* إعدادات عامة للتطبيق */\r\n    .app-management {\r\n        padding: 1rem;\r\n        background-color: #f0f2f5;\r\n        min-height: 100vh;\r\n        font-family: 'Segoe UI', Tahoma, Geneva, Verdana, sans-serif;\r\n    }\r\n\r\n    /* بطاقات المحتوى */\r\n    .card {\r\n        background-color: #ffffff;\r\n        border-radius: 12px;\r\n        padding: 1rem;\r\n        margin-bottom: 1.5rem;\r\n        box-shadow: 0 4px 6px rgba(0, 0, 0, 0.1);\r\n        animation: fadeIn 0.5s ease forwards;\r\n    }\r\n\r\n    h2 {\r\n        font-size: 1.5rem;\r\n        text-align: center;\r\n        margin-bottom: 1rem;\r\n        color: #333;\r\n    }\r\n\r\n    /* مجموعة الإدخال */\r\n    .input-group {\r\n        display: flex;\r\n        align-items: center;\r\n        margin-bottom: 1rem;\r\n        justify-content: center;\r\n    }\r\n\r\n        .input-group input[type=\"text\"],\r\n        .input-group select,\r\n        .input-group input[type=\"datetime-local\"] {\r\n            flex: 1;\r\n            padding: 0.75rem;\r\n            border: 1px solid #ccc;\r\n            border-radius: 8px;\r\n            font-size: 1rem;\r\n        }\r\n\r\n        .input-group label {\r\n            margin-right: 0.5rem;\r\n            font-size: 1rem;\r\n            color: #333;\r\n        }\r\n\r\n    .search-btn {\r\n        padding: 0.75rem 1rem;\r\n        border: none;\r\n        background: #4caf50;\r\n        color: #fff;\r\n        border-radius: 0 8px 8px 0;\r\n        cursor: pointer;\r\n        transition: background 0.3s ease;\r\n    }\r\n\r\n        .search-btn:hover {\r\n            background: #45a049;\r\n        }\r\n\r\n    .user-card, .config-card {\r\n        border-top: 1px solid #e0e0e0;\r\n        padding-top: 1rem;\r\n        animation: slideIn 0.5s ease forwards;\r\n    }\r\n\r\n        .user-info p, .config-card p {\r\n            margin: 0.5rem 0;\r\n            font-size: 1rem;\r\n            display: flex;\r\n            align-items: center;\r\n            color: #555;\r\n        }\r\n\r\n            .user-info p i, .config-card p i {\r\n                margin-right: 0.5rem;\r\n                font-size: 1.2rem;\r\n            }\r\n\r\n    .action-btn {\r\n        display: inline-block;\r\n        width: 45%;\r\n        padding: 0.75rem;\r\n        border: none;\r\n        border-radius: 8px;\r\n        font-size: 1rem;\r\n        color: #fff;\r\n        cursor: pointer;\r\n        margin: 0.5rem;\r\n        transition: transform 0.3s ease, box-shadow 0.3s ease;\r\n        text-align: center;\r\n    }\r\n\r\n        .action-btn:active {\r\n            transform: scale(0.98);\r\n        }\r\n\r\n    /* أزرار قسم إدارة المستخدم */\r\n    .toggle-ban-btn {\r\n        background: linear-gradient(45deg, #ff4d4d, #ff6666);\r\n        width: 100%;\r\n    }\r\n\r\n    /* أزرار قسم استراحة الحلاق */\r\n    .barber-break-management .action-btn:first-child {\r\n        background-color: #0078D7;\r\n    }\r\n\r\n    .barber-break-management .action-btn:last-child {\r\n        background-color: #d32f2f;\r\n    }\r\n\r\n    .break-details {\r\n        text-align: center;\r\n        margin: 1rem 0;\r\n        background-color: #eef7ff;\r\n        padding: 0.75rem;\r\n        border: 1px solid #b3d4fc;\r\n        border-radius: 8px;\r\n    }\r\n\r\n    .info-message {\r\n        margin-top: 1rem;\r\n        padding: 0.8rem;\r\n        background-color: #e7f3fe;\r\n        color: #31708f;\r\n        border: 1px solid #bce8f1;\r\n        border-radius: 4px;\r\n        font-size: 1rem;\r\n        text-align: center;\r\n    }\r\n\r\n    .error {\r\n        color: #d32f2f;\r\n        text-align: center;\r\n        margin-top: 0.5rem;\r\n        font-size: 0.9rem;\r\n    }\r\n\r\n    @keyframes fadeIn {\r\n        from\r\n\r\n    {\r\n        opacity: 0;\r\n        transform: translateY(20px);\r\n    }\r\n\r\n    to {\r\n        opacity: 1;\r\n        transform: translateY(0);\r\n    }\r\n\r\n    }\r\n\r\n    @keyframes slideIn {\r\n        from\r\n\r\n    {\r\n        opacity: 0;\r\n        transform: translateX(-20px);\r\n    }\r\n\r\n    to {\r\n        opacity: 1;\r\n        transform: translateX(0);\r\n    }\r\n\r\n    }\r\n</style>";
    }
}
