/*
 * An admin page for managing barbers. It lists each barber with their services and weekly shifts,
 * and lets the user add, rename and delete barbers and add, edit and delete services and shifts.
 * BuildRenderTree builds the markup through one helper per barber card and one per section. Which
 * forms and sections appear depends on shared state: id fields, where 0 means no form is open, and
 * two sets of expanded barber ids. Each handler that reaches a service shows one alert, and most
 * then reload the whole list so the view matches the service's data. Days are shown in Arabic and
 * sent in English, and typed shift times are parsed into TimeSpan values before sending.
 */
using Domain.DataTransfareObject;
using Domain.DatabaseModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ClientSide.Services.Class;
using ClientSide.Services.InterFace;
using System.Globalization;

namespace ClientSide.Components.AdminComponents
{
    /// <summary>
    /// The component is reached at /BarbersManagement. Its markup comes from the hand-written
    /// BuildRenderTree below, not from a template.
    /// </summary>
    [Route("/BarbersManagement")]
    public class BarbersManagement:ComponentBase
    {
        /// <summary>
        /// LoadBarbersAsync replaces this whole list. It stays empty until the first load succeeds,
        /// so the empty-state message shows while loading and after a failed first load.
        /// </summary>
        List<BarberModel> barbers = new();

        // لتحديد الحلاقين الذين فُتحت قوائمهم:
        private HashSet<int> openServices = new();
        /// <summary>
        /// Both sets hold barber ids, so a section stays open across reloads as long as the barber
        /// keeps the same id. Only the toggle methods add or remove entries, so an id stays in the
        /// set after its barber is deleted.
        /// </summary>
        private HashSet<int> openShifts = new();

        // للحقول في صندوق إضافة حلاق جديد
        private string newBarberName = "";

        // التحرير على الحلاق
        private int editingBarberId = 0;
        /// <summary>
        /// This is read only while editingBarberId matches a barber. StartBarberEdit copies the
        /// current name in, and the input's binder overwrites it when the user types.
        /// </summary>
        private string editingBarberName;

        // إضافة خدمة
        private int addingServiceBarberId = 0;
        /// <summary>
        /// StartAddService resets these three fields each time the form opens, so values typed into
        /// a cancelled form do not carry over to the next barber.
        /// </summary>
        private string newServiceTitle = "";
        private int newServiceTime = 0;
        private double newServicePrice = 0;

        // تحرير خدمة
        private int editingServiceId = 0;
        /// <summary>
        /// StartServiceEdit copies these from the chosen service. The service model itself is never
        /// changed here, and the list only changes after the save's reload.
        /// </summary>
        private string editingServiceTitle;
        private int editingServiceTime = 0;
        private double editingServicePrice = 0;

        // إضافة شفت
        private int addingShiftBarberId = 0;
        /// <summary>
        /// This must be a key of ArabicToEnglishDays, because ConfirmAddShift uses it with the
        /// dictionary indexer. It starts at the first entry of ArabicDays, which the dictionary
        /// maps to Saturday.
        /// </summary>
        private string newShiftSelectedDay = "السبت";
        private string newShiftStartTimeString = "09:00";
        private string newShiftEndTimeString = "17:00";

        // تحرير شفت
        private int editingShiftId = 0;
        /// <summary>
        /// StartEditShift fills all three before the edit form is rendered: the day as an Arabic
        /// key and the times as two-digit hour:minute text.
        /// </summary>
        private string editingShiftSelectedDay;
        private string editingShiftStartTimeString;
        private string editingShiftEndTimeString;
        // Shift times are typed as H:MM or HH:MM, in both the add and the edit form.
        private const string ShiftTimeFormat = @"h\:mm";

        /// <summary>
        /// The alert service is how each handler reports validation failures and service results.
        /// Toggle, start and cancel methods show no alert.
        /// </summary>
        [Inject]
        private AlertService _Alert { get; set; } = default!;

        /// <summary>
        /// Shift add, edit and delete go through this schedule service. The barber list itself,
        /// including each barber's schedules, comes from _BarberService.
        /// </summary>
        [Inject]
        private IBarberSchedule _BarberSchedule { get; set; } = default!;

        /// <summary>
        /// Loading the list, barber create, rename and delete, and service add, edit and delete all
        /// go through this service. Each call returns a result whose IsSucceeded picks the alert
        /// shown.
        /// </summary>
        [Inject]
        private IBarberService _BarberService { get; set; } = default!;

        [Inject]
        private DateTimeService dateTimeService { get; set; } = default!;


        /// <summary>
        /// This array sets the order of the day options in both shift forms. Each entry equals a
        /// key of ArabicToEnglishDays, so any day picked from the select can be used with the
        /// dictionary indexer.
        /// </summary>
        private string[] ArabicDays = { "السبت", "الأحد", "الاثنين", "الثلاثاء", "الأربعاء", "الخميس", "الجمعة" };

        // لتحويل الأيام
        private Dictionary<string, string> ArabicToEnglishDays = new()
        {
            { "السبت", "Saturday" },
            { "الأحد", "Sunday" },
            { "الاثنين", "Monday" },
            { "الثلاثاء", "Tuesday" },
            { "الأربعاء", "Wednesday" },
            { "الخميس", "Thursday" },
            { "الجمعة", "Friday" }
        };

        /// <summary>
        /// A raw string literal holding one style element, added as markup at the end of every
        /// render. Styles in a style element apply to the whole document, so rules such as
        /// .container and .btn also match elements outside this component while it is shown.
        /// </summary>
        private const string PageStyles = """
            <style>
            /* Animation */
            @keyframes fadeInUp {
              0% {
                opacity: 0;
                transform: translateY(15px);
              }
              100% {
                opacity: 1;
                transform: translateY(0);
              }
            }
            .fade-in-up {
              animation: fadeInUp 0.6s ease;
            }

            /* Container */
            .container {
              overflow-y: auto;
              max-width: 900px;
              margin: 2rem auto;
              padding: 1rem;
              font-family: "Tajawal", sans-serif;
              background-color: #fafafa;
              border-radius: 8px;
              box-shadow: 0 2px 10px rgba(0, 0, 0, 0.05);
            }

            /* Header */
            .header {
              text-align: center;
              margin-bottom: 1.5rem;
            }

            .main-title {
              color: #2c3e50;
              margin-bottom: 1rem;
            }

            /* New barber section */
            .new-barber-section {
              display: flex;
              justify-content: center;
              align-items: center;
              gap: 0.5rem;
              margin-bottom: 1rem;
            }

            /* Barbers grid */
            .barbers-list {
              display: grid;
              grid-template-columns: repeat(auto-fit, minmax(300px, 1fr));
              gap: 1rem;
            }

            /* Barber card */
            .barber-card {
              background: #fff;
              border: 1px solid #eee;
              border-radius: 6px;
              padding: 1rem;
              box-shadow: 0 2px 5px rgba(0, 0, 0, 0.05);
            }

            /* Barber header */
            .barber-header {
              display: flex;
              justify-content: space-between;
              align-items: center;
              margin-bottom: 0.5rem;
            }

            /* Edit mode */
            .edit-mode {
              display: flex;
              flex-direction: column;
              gap: 0.5rem;
            }

            /* Toggle row */
            .toggle-row {
              display: flex;
              flex-wrap: wrap;
              gap: 0.5rem;
              margin-bottom: 1rem;
            }

            /* Sections */
            .section {
              background: #fefefe;
              border: 1px solid #eee;
              border-radius: 6px;
              padding: 1rem;
              margin-top: 1rem;
            }

            /* Form grid */
            .form-grid {
              display: grid;
              grid-template-columns: repeat(auto-fit, minmax(150px, 1fr));
              gap: 0.5rem;
              align-items: end;
              margin-top: 1rem;
            }

            /* Text inputs */
            .text-input {
              width: 100%;
              padding: 0.5rem;
              border: 1px solid #ddd;
              border-radius: 4px;
              font-size: 0.95rem;
            }
            .text-input:focus {
              outline: none;
              border-color: #3498db;
              box-shadow: 0 0 3px rgba(52, 152, 219, 0.4);
            }

            /* Buttons */
            .btn {
              display: inline-flex;
              align-items: center;
              gap: 0.3rem;
              padding: 0.45rem 1rem;
              border: none;
              border-radius: 4px;
              font-size: 0.95rem;
              cursor: pointer;
              transition: background-color 0.3s, transform 0.2s;
            }
            .btn:hover {
              transform: translateY(-2px);
            }

            /* Button variants */
            .primary-btn {
              background-color: #3498db;
              color: #fff;
            }
            .primary-btn:hover {
              background-color: #2980b9;
            }
            .success-btn {
              background-color: #2ecc71;
              color: #fff;
            }
            .success-btn:hover {
              background-color: #27ae60;
            }
            .warning-btn {
              background-color: #f1c40f;
              color: #555;
            }
            .warning-btn:hover {
              background-color: #dab10d;
            }
            .danger-btn {
              background-color: #e74c3c;
              color: #fff;
            }
            .danger-btn:hover {
              background-color: #c0392b;
            }
            .outline-btn {
              background: transparent;
              border: 1px solid #3498db;
              color: #3498db;
            }
            .outline-btn:hover {
              background-color: #3498db;
              color: #fff;
            }

            /* Lists */
            .services-list,
            .shifts-list {
              list-style: none;
              padding: 0;
              margin: 0.5rem 0;
            }
            .services-list li,
            .shifts-list li {
              margin-bottom: 0.75rem;
            }

            /* Service and shift items */
            .service-item,
            .shift-item {
              display: flex;
              justify-content: space-between;
              align-items: center;
              background: #fff;
              border-radius: 4px;
              padding: 0.5rem;
              box-shadow: 0 1px 3px rgba(0, 0, 0, 0.05);
              transition: transform 0.2s;
            }
            .service-item:hover,
            .shift-item:hover {
              transform: translateY(-2px);
            }

            /* Empty state */
            .empty-state {
              text-align: center;
              padding: 2rem;
              background: #fff;
              border: 1px solid #eee;
              border-radius: 6px;
              box-shadow: 0 2px 5px rgba(0, 0, 0, 0.05);
            }
            .empty-hint {
              font-size: 0.9rem;
              color: #888;
              margin-top: 0.5rem;
            }

            /* Responsive adjustments */
            @media (max-width: 768px) {
              .new-barber-section {
                flex-direction: column;
              }
              .barber-header {
                flex-direction: column;
                align-items: flex-start;
              }
              .actions-row {
                width: 100%;
                justify-content: space-around;
              }
            }
            </style>
            """;

        /// <summary>
        /// The integer passed with each frame is its sequence number. Blazor's diff uses these
        /// numbers to match frames between renders, so the constants stay fixed even inside loops,
        /// where every iteration reuses the same numbers. Card and section output comes from the
        /// helper methods, which continue the same numbering.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container fade-in-up");

            // The header holds the title and the new-barber form. The new-barber form is always
            // shown, whether or not any barbers are loaded.
            builder.OpenElement(2, "header");
            builder.AddAttribute(3, "class", "header");
            builder.AddMarkupContent(4, "<h1 class=\"main-title\"><i class=\"fas fa-cut\"></i> إدارة الحلاقين</h1>\n");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "new-barber-section");
            builder.OpenElement(7, "input");
            builder.AddAttribute(8, "class", "text-input");
            builder.AddAttribute(9, "placeholder", "اسم الحلاق الجديد");
            // The value is shown from newBarberName, and the onchange binder writes the input text
            // back when the browser commits a change, usually on blur or Enter. Typing alone does
            // not update the field.
            builder.AddAttribute(10, "value", BindConverter.FormatValue(newBarberName));
            builder.AddAttribute(11, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => newBarberName = value, newBarberName));
            // This tells the renderer that the onchange binder updates the value attribute, so the
            // DOM value and the bound field stay in step between renders.
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.AddMarkupContent(12, "\n");
            builder.OpenElement(13, "button");
            builder.AddAttribute(14, "class", "btn primary-btn");
            // EventCallback.Factory.Create with this component as receiver makes Blazor re-render
            // after the handler runs. For async handlers there is also a render before the awaited
            // work finishes. That is why the handlers never call StateHasChanged themselves.
            builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddBarber));
            builder.AddMarkupContent(16, "<i class=\"fas fa-plus\"></i> إضافة حلاق\n");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // An empty list, whether from a pending load or an empty result, shows only the
            // empty-state block instead of the grid.
            if (!barbers.Any())
            {
                builder.AddMarkupContent(17, "<div class=\"empty-state\"><i class=\"fas fa-user-slash icon-big\"></i>\n<p>لا يوجد حلاقون مسجلون حالياً.</p></div>");
            }
            else
            {
                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "barbers-list");
                foreach (var barber in barbers)
                {
                    // Each card is written straight into the same builder, so the card's frames
                    // nest inside the barbers-list div opened above.
                    RenderBarberCard(builder, barber);
                }
                builder.CloseElement();
            }

            builder.CloseElement();
            // After the container closes, this adds thirteen line breaks as plain markup, which
            // adds blank space below the content.
            builder.AddMarkupContent(275, "\n" + string.Concat(Enumerable.Repeat("<br>\n", 13)) + "\n\n\n");
            builder.AddMarkupContent(276, PageStyles);
        }

        /// <summary>
        /// Writes one barber card. At the top is either the name with edit and delete buttons or an
        /// inline rename form. Below that are the two toggle buttons, followed by whichever of the
        /// services and shifts sections are open for this barber.
        /// </summary>
        private void RenderBarberCard(RenderTreeBuilder builder, BarberModel barber)
        {
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "barber-card fade-in-up");

            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "barber-header");
            // Only the barber whose id equals editingBarberId shows the rename form. Since that is
            // a single field, starting an edit on another barber closes this one without saving.
            if (editingBarberId == barber.Id)
            {
                builder.OpenElement(24, "div");
                builder.AddAttribute(25, "class", "edit-mode");
                builder.OpenElement(26, "input");
                builder.AddAttribute(27, "class", "text-input");
                builder.AddAttribute(28, "value", BindConverter.FormatValue(editingBarberName));
                builder.AddAttribute(29, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => editingBarberName = value, editingBarberName));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                builder.AddMarkupContent(30, "\n");
                builder.OpenElement(31, "div");
                builder.AddAttribute(32, "class", "actions-row");
                builder.OpenElement(33, "button");
                builder.AddAttribute(34, "class", "btn success-btn");
                builder.AddAttribute(35, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveBarberEdit));
                builder.AddMarkupContent(36, "<i class=\"fas fa-check\"></i> حفظ\n");
                builder.CloseElement();
                builder.AddMarkupContent(37, "\n");
                builder.OpenElement(38, "button");
                builder.AddAttribute(39, "class", "btn danger-btn");
                builder.AddAttribute(40, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelBarberEdit));
                builder.AddMarkupContent(41, "<i class=\"fas fa-times\"></i> إلغاء\n");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(42, "div");
                builder.AddAttribute(43, "class", "barber-info");
                builder.OpenElement(44, "h2");
                builder.AddMarkupContent(45, "<i class=\"fas fa-user\"></i> ");
                builder.AddContent(46, barber.Name);
                builder.CloseElement();
                builder.AddMarkupContent(47, "\n");
                builder.OpenElement(48, "div");
                builder.AddAttribute(49, "class", "actions-row");
                builder.OpenElement(50, "button");
                builder.AddAttribute(51, "class", "btn warning-btn");
                // A C# foreach gives each iteration its own barber variable, so each card's edit
                // and delete closures act on that card's barber and not on the last one in the
                // list.
                builder.AddAttribute(52, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => StartBarberEdit(barber)));
                builder.AddMarkupContent(53, "<i class=\"fas fa-edit\"></i> تعديل\n");
                builder.CloseElement();
                builder.AddMarkupContent(54, "\n");
                builder.OpenElement(55, "button");
                builder.AddAttribute(56, "class", "btn danger-btn");
                builder.AddAttribute(57, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteBarber(barber.Id)));
                builder.AddMarkupContent(58, "<i class=\"fas fa-trash\"></i> حذف\n");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(59, "\n\n");

            builder.OpenElement(60, "div");
            builder.AddAttribute(61, "class", "toggle-row");
            builder.OpenElement(62, "button");
            builder.AddAttribute(63, "class", "btn outline-btn");
            builder.AddAttribute(64, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleServices(barber.Id)));
            builder.AddMarkupContent(65, "<i class=\"fas fa-concierge-bell\"></i>\n");
            // The label is picked from the same openServices set that decides whether the section
            // is rendered, so the button text always matches what is currently shown.
            builder.AddContent(66, (openServices.Contains(barber.Id) ? "إخفاء" : "عرض") + " الخدمات");
            builder.CloseElement();
            builder.AddMarkupContent(67, "\n");
            builder.OpenElement(68, "button");
            builder.AddAttribute(69, "class", "btn outline-btn");
            builder.AddAttribute(70, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleShifts(barber.Id)));
            builder.AddMarkupContent(71, "<i class=\"fas fa-calendar-alt\"></i>\n");
            builder.AddContent(72, (openShifts.Contains(barber.Id) ? "إخفاء" : "عرض") + " أوقات العمل");
            builder.CloseElement();
            builder.CloseElement();

            // The services and shifts sections are independent, so a card can show neither, one,
            // or both at once.
            if (openServices.Contains(barber.Id))
            {
                RenderServicesSection(builder, barber);
            }

            if (openShifts.Contains(barber.Id))
            {
                RenderShiftsSection(builder, barber);
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Writes a barber's services panel. It shows either an add form or the button that opens
        /// one, then the list of services, with the single service being edited replaced by an
        /// inline form.
        /// </summary>
        private void RenderServicesSection(RenderTreeBuilder builder, BarberModel barber)
        {
            builder.OpenElement(73, "div");
            builder.AddAttribute(74, "class", "section services-section fade-in-up");
            builder.AddMarkupContent(75, "<h3><i class=\"fas fa-concierge-bell\"></i> الخدمات</h3>");

            // addingServiceBarberId holds one barber id, so at most one card shows the add-service
            // form. Opening it on another card moves the form there.
            if (addingServiceBarberId == barber.Id)
            {
                builder.OpenElement(76, "div");
                builder.AddAttribute(77, "class", "form-grid");
                builder.OpenElement(78, "input");
                builder.AddAttribute(79, "class", "text-input");
                builder.AddAttribute(80, "placeholder", "اسم الخدمة");
                builder.AddAttribute(81, "value", BindConverter.FormatValue(newServiceTitle));
                builder.AddAttribute(82, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => newServiceTitle = value, newServiceTitle));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                builder.AddMarkupContent(83, "\n");
                builder.OpenElement(84, "input");
                builder.AddAttribute(85, "class", "text-input");
                builder.AddAttribute(86, "type", "number");
                builder.AddAttribute(87, "placeholder", "المدة بالدقائق");
                // The value is formatted and parsed with the invariant culture. Number inputs use
                // a dot, so a typed 12.5 binds as 12.5 even under a culture whose decimal
                // separator is a comma.
                builder.AddAttribute(88, "value", BindConverter.FormatValue(newServiceTime, CultureInfo.InvariantCulture));
                builder.AddAttribute(89, "onchange", EventCallback.Factory.CreateBinder(this, (int value) => newServiceTime = value, newServiceTime, CultureInfo.InvariantCulture));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                builder.AddMarkupContent(90, "\n");
                builder.OpenElement(91, "input");
                builder.AddAttribute(92, "class", "text-input");
                builder.AddAttribute(93, "type", "number");
                // The step attribute only guides the browser's spinner and validation hints. The
                // binder still accepts any number the input posts.
                builder.AddAttribute(94, "step", "0.1");
                builder.AddAttribute(95, "placeholder", "السعر بالشيكل");
                builder.AddAttribute(96, "value", BindConverter.FormatValue(newServicePrice, CultureInfo.InvariantCulture));
                builder.AddAttribute(97, "onchange", EventCallback.Factory.CreateBinder(this, (double value) => newServicePrice = value, newServicePrice, CultureInfo.InvariantCulture));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                builder.AddMarkupContent(98, "\n");
                builder.OpenElement(99, "div");
                builder.AddAttribute(100, "class", "actions-row");
                builder.OpenElement(101, "button");
                builder.AddAttribute(102, "class", "btn success-btn");
                builder.AddAttribute(103, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ConfirmAddService));
                builder.AddMarkupContent(104, "<i class=\"fas fa-check\"></i> تأكيد\n");
                builder.CloseElement();
                builder.AddMarkupContent(105, "\n");
                builder.OpenElement(106, "button");
                builder.AddAttribute(107, "class", "btn danger-btn");
                builder.AddAttribute(108, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelAddService));
                builder.AddMarkupContent(109, "<i class=\"fas fa-times\"></i> إلغاء\n");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(110, "button");
                builder.AddAttribute(111, "class", "btn primary-btn");
                builder.AddAttribute(112, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => StartAddService(barber.Id)));
                builder.AddMarkupContent(113, "<i class=\"fas fa-plus\"></i> إضافة خدمة جديدة\n");
                builder.CloseElement();
            }

            // Services may be null or empty, and both cases show the empty hint. The
            // null-conditional check keeps a missing collection from throwing.
            if (barber.Services?.Any() == true)
            {
                builder.OpenElement(114, "ul");
                builder.AddAttribute(115, "class", "services-list");
                foreach (var service in barber.Services)
                {
                    builder.OpenElement(116, "li");
                    // editingServiceId is compared against services of every open barber, so the
                    // edit form appears wherever a service with that id is listed.
                    if (editingServiceId == service.Id)
                    {
                        builder.OpenElement(117, "div");
                        builder.AddAttribute(118, "class", "edit-mode");
                        builder.OpenElement(119, "input");
                        builder.AddAttribute(120, "class", "text-input");
                        builder.AddAttribute(121, "value", BindConverter.FormatValue(editingServiceTitle));
                        builder.AddAttribute(122, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => editingServiceTitle = value, editingServiceTitle));
                        builder.SetUpdatesAttributeName("value");
                        builder.CloseElement();
                        builder.AddMarkupContent(123, "\n");
                        builder.OpenElement(124, "input");
                        builder.AddAttribute(125, "class", "text-input");
                        builder.AddAttribute(126, "type", "number");
                        builder.AddAttribute(127, "value", BindConverter.FormatValue(editingServiceTime, CultureInfo.InvariantCulture));
                        builder.AddAttribute(128, "onchange", EventCallback.Factory.CreateBinder(this, (int value) => editingServiceTime = value, editingServiceTime, CultureInfo.InvariantCulture));
                        builder.SetUpdatesAttributeName("value");
                        builder.CloseElement();
                        builder.AddMarkupContent(129, "\n");
                        builder.OpenElement(130, "input");
                        builder.AddAttribute(131, "class", "text-input");
                        builder.AddAttribute(132, "type", "number");
                        builder.AddAttribute(133, "step", "0.1");
                        builder.AddAttribute(134, "value", BindConverter.FormatValue(editingServicePrice, CultureInfo.InvariantCulture));
                        builder.AddAttribute(135, "onchange", EventCallback.Factory.CreateBinder(this, (double value) => editingServicePrice = value, editingServicePrice, CultureInfo.InvariantCulture));
                        builder.SetUpdatesAttributeName("value");
                        builder.CloseElement();
                        builder.AddMarkupContent(136, "\n");
                        builder.OpenElement(137, "div");
                        builder.AddAttribute(138, "class", "actions-row");
                        builder.OpenElement(139, "button");
                        builder.AddAttribute(140, "class", "btn success-btn");
                        builder.AddAttribute(141, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveServiceEdit));
                        builder.AddMarkupContent(142, "<i class=\"fas fa-save\"></i> حفظ\n");
                        builder.CloseElement();
                        builder.AddMarkupContent(143, "\n");
                        builder.OpenElement(144, "button");
                        builder.AddAttribute(145, "class", "btn danger-btn");
                        builder.AddAttribute(146, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelServiceEdit));
                        builder.AddMarkupContent(147, "<i class=\"fas fa-times\"></i> إلغاء\n");
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.OpenElement(148, "div");
                        builder.AddAttribute(149, "class", "service-item");
                        builder.OpenElement(150, "span");
                        builder.AddAttribute(151, "class", "service-info");
                        builder.AddAttribute(152, "dir", "rtl");
                        builder.OpenElement(153, "strong");
                        builder.AddContent(154, service.Title);
                        builder.CloseElement();
                        builder.AddMarkupContent(155, "\n - (");
                        builder.AddContent(156, service.Time);
                        builder.AddMarkupContent(157, ") دقيقة\n - ");
                        builder.AddContent(158, service.Price);
                        builder.AddMarkupContent(159, " شيكل\n");
                        builder.CloseElement();
                        builder.AddMarkupContent(160, "\n");
                        builder.OpenElement(161, "div");
                        builder.AddAttribute(162, "class", "actions-row");
                        builder.OpenElement(163, "button");
                        builder.AddAttribute(164, "class", "btn warning-btn");
                        // The whole service object is passed so StartServiceEdit can prefill
                        // title, time and price from what is currently displayed.
                        builder.AddAttribute(165, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => StartServiceEdit(service)));
                        builder.AddMarkupContent(166, "<i class=\"fas fa-edit\"></i>");
                        builder.CloseElement();
                        builder.AddMarkupContent(167, "\n");
                        builder.OpenElement(168, "button");
                        builder.AddAttribute(169, "class", "btn danger-btn");
                        builder.AddAttribute(170, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteService(service.Id)));
                        builder.AddMarkupContent(171, "<i class=\"fas fa-trash\"></i>");
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            else
            {
                builder.AddMarkupContent(172, "<p class=\"empty-hint\">لا توجد خدمات مسجلة.</p>");
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Writes a barber's shifts panel. It mirrors the services panel: an add form or its
        /// button, then the list, with the shift whose id matches editingShiftId shown as an inline
        /// edit form.
        /// </summary>
        private void RenderShiftsSection(RenderTreeBuilder builder, BarberModel barber)
        {
            builder.OpenElement(173, "div");
            builder.AddAttribute(174, "class", "section shifts-section fade-in-up");
            builder.AddMarkupContent(175, "<h3><i class=\"fas fa-calendar-alt\"></i> أوقات العمل</h3>");

            if (addingShiftBarberId == barber.Id)
            {
                builder.OpenElement(176, "div");
                builder.AddAttribute(177, "class", "form-grid");
                builder.OpenElement(178, "select");
                builder.AddAttribute(179, "class", "text-input");
                // On a select, the value attribute picks the matching option. Option values are
                // the Arabic day names themselves, so the binder always receives a key of
                // ArabicToEnglishDays.
                builder.AddAttribute(180, "value", BindConverter.FormatValue(newShiftSelectedDay));
                builder.AddAttribute(181, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => newShiftSelectedDay = value, newShiftSelectedDay));
                builder.SetUpdatesAttributeName("value");
                // The options are written in the order of ArabicDays, with the same text used as
                // both value and label.
                foreach (var day in ArabicDays)
                {
                    builder.OpenElement(182, "option");
                    builder.AddAttribute(183, "value", day);
                    builder.AddContent(184, day);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.AddMarkupContent(185, "\n");
                builder.OpenElement(186, "input");
                builder.AddAttribute(187, "class", "text-input");
                builder.AddAttribute(188, "placeholder", "وقت البدء (HH:MM)");
                builder.AddAttribute(189, "value", BindConverter.FormatValue(newShiftStartTimeString));
                builder.AddAttribute(190, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => newShiftStartTimeString = value, newShiftStartTimeString));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                builder.AddMarkupContent(191, "\n");
                builder.OpenElement(192, "input");
                builder.AddAttribute(193, "class", "text-input");
                builder.AddAttribute(194, "placeholder", "وقت النهاية (HH:MM)");
                builder.AddAttribute(195, "value", BindConverter.FormatValue(newShiftEndTimeString));
                builder.AddAttribute(196, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => newShiftEndTimeString = value, newShiftEndTimeString));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                builder.AddMarkupContent(197, "\n");
                builder.OpenElement(198, "div");
                builder.AddAttribute(199, "class", "actions-row");
                builder.OpenElement(200, "button");
                builder.AddAttribute(201, "class", "btn success-btn");
                builder.AddAttribute(202, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ConfirmAddShift));
                builder.AddMarkupContent(203, "<i class=\"fas fa-check\"></i> تأكيد\n");
                builder.CloseElement();
                builder.AddMarkupContent(204, "\n");
                builder.OpenElement(205, "button");
                builder.AddAttribute(206, "class", "btn danger-btn");
                builder.AddAttribute(207, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelAddShift));
                builder.AddMarkupContent(208, "<i class=\"fas fa-times\"></i> إلغاء\n");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(209, "button");
                builder.AddAttribute(210, "class", "btn primary-btn");
                builder.AddAttribute(211, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => StartAddShift(barber.Id)));
                builder.AddMarkupContent(212, "<i class=\"fas fa-plus\"></i> إضافة جدول جديد\n");
                builder.CloseElement();
            }

            // Schedules come with the barber from the last list load. Nothing new shows here until
            // LoadBarbersAsync runs again after a change.
            if (barber.BarberSchedules?.Any() == true)
            {
                builder.OpenElement(213, "ul");
                builder.AddAttribute(214, "class", "shifts-list");
                foreach (var shift in barber.BarberSchedules)
                {
                    builder.OpenElement(215, "li");
                    if (editingShiftId == shift.Id)
                    {
                        builder.OpenElement(216, "div");
                        builder.AddAttribute(217, "class", "edit-mode");
                        builder.OpenElement(218, "select");
                        builder.AddAttribute(219, "class", "text-input");
                        builder.AddAttribute(220, "value", BindConverter.FormatValue(editingShiftSelectedDay));
                        builder.AddAttribute(221, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => editingShiftSelectedDay = value, editingShiftSelectedDay));
                        builder.SetUpdatesAttributeName("value");
                        foreach (var day in ArabicDays)
                        {
                            builder.OpenElement(222, "option");
                            builder.AddAttribute(223, "value", day);
                            builder.AddContent(224, day);
                            builder.CloseElement();
                        }
                        builder.CloseElement();
                        builder.AddMarkupContent(225, "\n");
                        builder.AddMarkupContent(226, "<span>وقت البدء</span>\n");
                        builder.OpenElement(227, "input");
                        builder.AddAttribute(228, "class", "text-input");
                        builder.AddAttribute(229, "placeholder", "وقت البدء (HH:MM)");
                        builder.AddAttribute(230, "value", BindConverter.FormatValue(editingShiftStartTimeString));
                        builder.AddAttribute(231, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => editingShiftStartTimeString = value, editingShiftStartTimeString));
                        builder.SetUpdatesAttributeName("value");
                        builder.CloseElement();
                        builder.AddMarkupContent(232, "\n");
                        builder.AddMarkupContent(233, "<span>وقت النهاية</span>\n");
                        builder.OpenElement(234, "input");
                        builder.AddAttribute(235, "class", "text-input");
                        builder.AddAttribute(236, "placeholder", "وقت النهاية (HH:MM)");
                        builder.AddAttribute(237, "value", BindConverter.FormatValue(editingShiftEndTimeString));
                        builder.AddAttribute(238, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => editingShiftEndTimeString = value, editingShiftEndTimeString));
                        builder.SetUpdatesAttributeName("value");
                        builder.CloseElement();
                        builder.AddMarkupContent(239, "\n");
                        builder.OpenElement(240, "div");
                        builder.AddAttribute(241, "class", "actions-row");
                        builder.OpenElement(242, "button");
                        builder.AddAttribute(243, "class", "btn success-btn");
                        builder.AddAttribute(244, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ConfirmEditShift));
                        builder.AddMarkupContent(245, "<i class=\"fas fa-save\"></i> حفظ\n");
                        builder.CloseElement();
                        builder.AddMarkupContent(246, "\n");
                        builder.OpenElement(247, "button");
                        builder.AddAttribute(248, "class", "btn danger-btn");
                        builder.AddAttribute(249, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelEditShift));
                        builder.AddMarkupContent(250, "<i class=\"fas fa-times\"></i> إلغاء\n");
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.OpenElement(251, "div");
                        builder.AddAttribute(252, "class", "shift-item");
                        builder.OpenElement(253, "span");
                        builder.AddAttribute(254, "class", "shift-info");
                        builder.OpenElement(255, "b");
                        // Stored day names are English. ToArabicDay turns known names into their
                        // Arabic keys and shows any other value unchanged.
                        builder.AddContent(256, ToArabicDay(shift.DayName));
                        builder.CloseElement();
                        builder.AddMarkupContent(257, "\n(");
                        // The custom hh\:mm format pads hours to two digits from the TimeSpan's
                        // Hours component, so nine hours shows as 09:00.
                        builder.AddContent(258, shift.StartHour.ToString(@"hh\:mm"));
                        builder.AddContent(259, ") - (");
                        builder.AddContent(260, shift.EndHour.ToString(@"hh\:mm"));
                        builder.AddMarkupContent(261, ")\n");
                        builder.CloseElement();
                        builder.AddMarkupContent(262, "\n");
                        builder.OpenElement(263, "div");
                        builder.AddAttribute(264, "class", "actions-row");
                        builder.OpenElement(265, "button");
                        builder.AddAttribute(266, "class", "btn warning-btn");
                        builder.AddAttribute(267, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => StartEditShift(shift)));
                        builder.AddMarkupContent(268, "<i class=\"fas fa-edit\"></i>");
                        builder.CloseElement();
                        builder.AddMarkupContent(269, "\n");
                        builder.OpenElement(270, "button");
                        builder.AddAttribute(271, "class", "btn danger-btn");
                        builder.AddAttribute(272, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteShift(shift.Id)));
                        builder.AddMarkupContent(273, "<i class=\"fas fa-trash\"></i>");
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            else
            {
                builder.AddMarkupContent(274, "<p class=\"empty-hint\">لا توجد أوقات عمل مسجلة.</p>");
            }

            builder.CloseElement();
        }


        /// <summary>
        /// Looks up the dictionary in reverse, finding the first entry whose English value equals
        /// the argument. For example, Monday returns its Arabic key, while an unknown value such as
        /// Funday is returned as given.
        /// </summary>
        private string ToArabicDay(string englishDay)
        {
            // If nothing matches, FirstOrDefault on a dictionary returns a default KeyValuePair
            // whose Key is null. The whitespace check below catches that case.
            var kv = ArabicToEnglishDays.FirstOrDefault(kv => kv.Value == englishDay);

            if (!string.IsNullOrWhiteSpace(kv.Key))
            {
                return kv.Key;
            }

            return englishDay;
        }

        /// <summary>
        /// ComponentBase renders once while this awaited load is still pending, which shows the
        /// empty state, and renders again once it completes.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await LoadBarbersAsync();
        }

        /// <summary>
        /// Fetches every barber, with their services and schedules as returned by the service, in
        /// one call. Every change handler on this page calls it afterwards, since nothing on the
        /// page patches the list locally.
        /// </summary>
        private async Task LoadBarbersAsync()
        {
            var result = await _BarberService.GetBarberListAsync();
            // Only a succeeded result with a non-null value replaces the list. On failure the
            // previous list stays on screen and an error alert is shown.
            if (result.IsSucceeded && result.Value != null)
            {
                barbers = result.Value;
            }
            else
            {
                _Alert.ShowAlert("فشل في تحميل قائمة الحلاقين", AlertType.Error);
            }
        }

        // ================================================
        //  فتح/إغلاق قائمة الخدمات والمواعيد
        // ================================================
        private void ToggleServices(int barberId)
        {
            // Adding the id opens the barber's section and removing it closes it. The re-render
            // after the click event then shows or hides it.
            if (openServices.Contains(barberId)) openServices.Remove(barberId);
            else openServices.Add(barberId);
        }

        private void ToggleShifts(int barberId)
        {
            if (openShifts.Contains(barberId)) openShifts.Remove(barberId);
            else openShifts.Add(barberId);
        }

        // ================================================
        //  CRUD على الحلاق
        // ================================================
        private async Task AddBarber()
        {
            // A name that is empty or only whitespace stops here with an error alert, and no call
            // is made.
            if (string.IsNullOrWhiteSpace(newBarberName))
            {
                _Alert.ShowAlert("يرجى إدخال اسم الحلاق", AlertType.Error);
                return;
            }

            var result = await _BarberService.CreateBarber(new CreateBarberDto()
            {
                Name = newBarberName,
            });

            if (result.IsSucceeded)
            {
                _Alert.ShowAlert("تم إضافة الحلاق بنجاح", AlertType.Success);
                newBarberName = "";
                // The field is cleared and the list reloaded only on success. After a failure the
                // typed name stays in the input so it can be resent.
                await LoadBarbersAsync();
            }
            else
            {
                _Alert.ShowAlert("فشل في إضافة الحلاق", AlertType.Error);
            }
        }

        /// <summary>
        /// Opening the rename form copies the current name so the input starts with it. This
        /// replaces any rename form already open on another card.
        /// </summary>
        private void StartBarberEdit(BarberModel barber)
        {
            editingBarberId = barber.Id;
            editingBarberName = barber.Name;
        }

        private async Task SaveBarberEdit()
        {
            // Without a selected barber or with a blank name the method returns early. The form
            // stays open and nothing is sent.
            if (editingBarberId == 0 || string.IsNullOrWhiteSpace(editingBarberName))
            {
                _Alert.ShowAlert("لا يوجد حلاق مختار أو الاسم فارغ!", AlertType.Error);
                return;
            }
            var result = await _BarberService.EditBarber(new UpdateBarberDto()
            {
                Id = editingBarberId,
                Name = editingBarberName,
            });
            if (result.IsSucceeded)
            {
                _Alert.ShowAlert("تم تعديل اسم الحلاق بنجاح", AlertType.Success);
            }
            else
            {
                _Alert.ShowAlert("فشل في تعديل الحلاق", AlertType.Error);
            }

            // The form is closed and the list reloaded whatever the result. After a failed save
            // the typed name is discarded and the stored name shows again.
            editingBarberId = 0;
            editingBarberName = "";
            await LoadBarbersAsync();
        }

        private void CancelBarberEdit()
        {
            editingBarberId = 0;
            editingBarberName = "";
        }

        /// <summary>
        /// There is no confirmation step: clicking the button sends the delete at once. The list is
        /// reloaded only when the delete succeeds.
        /// </summary>
        private async Task DeleteBarber(int id)
        {
            var result = await _BarberService.DeleteBarber(id);
            if (result.IsSucceeded)
            {
                _Alert.ShowAlert("تم حذف الحلاق بنجاح", AlertType.Success);
                await LoadBarbersAsync();
            }
            else
            {
                _Alert.ShowAlert("فشل في حذف الحلاق", AlertType.Error);
            }
        }

        // ================================================
        //  إضافة خدمة جديدة
        // ================================================
        private void StartAddService(int barberId)
        {
            // Setting the id moves the add form to this barber. The fields are reset to an empty
            // title and zero time and price, and these resets are what gets sent if the user
            // changes nothing.
            addingServiceBarberId = barberId;
            newServiceTitle = "";
            newServiceTime = 0;
            newServicePrice = 0;
        }

        private void CancelAddService()
        {
            addingServiceBarberId = 0;
        }

        private async Task ConfirmAddService()
        {
            // Without an open form or with an empty title the method stops with an error alert.
            // Time and price are not checked here and are sent as bound.
            if (addingServiceBarberId == 0 || string.IsNullOrEmpty(newServiceTitle))
            {
                _Alert.ShowAlert("البيانات غير مكتملة لإضافة الخدمة", AlertType.Error);
                return;
            }

            var result = await _BarberService.AddBarberService(new CreateServiceDto()
            {
                BarberId = addingServiceBarberId,
                Title = newServiceTitle,
                Time = newServiceTime,
                Price = newServicePrice
            });

            if (result.IsSucceeded)
            {
                _Alert.ShowAlert("تمت إضافة الخدمة بنجاح", AlertType.Success);
            }
            else
            {
                _Alert.ShowAlert("فشل في إضافة الخدمة", AlertType.Error);
            }
            // The form closes and the list reloads after any service response, so a failed add
            // also loses the typed values.
            addingServiceBarberId = 0;
            await LoadBarbersAsync();
        }

        // ================================================
        //  تحرير خدمة
        // ================================================
        private void StartServiceEdit(ServiceModel service)
        {
            // Only one service can be edited at a time across all barbers. Calling this while
            // another service is being edited replaces that form without saving.
            editingServiceId = service.Id;
            editingServiceTitle = service.Title;
            editingServiceTime = service.Time;
            editingServicePrice = service.Price;
        }

        private void CancelServiceEdit()
        {
            editingServiceId = 0;
        }

        private async Task SaveServiceEdit()
        {
            // A blank title or no service selected stops here. Time and price go through
            // unchecked.
            if (editingServiceId == 0 || string.IsNullOrWhiteSpace(editingServiceTitle))
            {
                _Alert.ShowAlert("البيانات غير مكتملة لتعديل الخدمة", AlertType.Error);
                return;
            }

            var result = await _BarberService.EditBarberService(new UpdateServiceDto()
            {
                Id = editingServiceId,
                Title = editingServiceTitle,
                Time = editingServiceTime,
                Price = editingServicePrice
            });

            if (result.IsSucceeded)
            {
                _Alert.ShowAlert("تم تعديل الخدمة بنجاح", AlertType.Success);
            }
            else
            {
                _Alert.ShowAlert("فشل في تعديل الخدمة", AlertType.Error);
            }

            // The edit form is closed and the list reloaded after both success and failure, so the
            // displayed service always reflects the service's stored values.
            editingServiceId = 0;
            await LoadBarbersAsync();
        }

        // ================================================
        //  حذف خدمة
        // ================================================
        private async Task DeleteService(int serviceId)
        {
            // There is no confirmation before deleting. The list is reloaded whatever the result,
            // unlike barber delete, which reloads only on success.
            var result = await _BarberService.DeleteService(serviceId);
            if (result.IsSucceeded)
            {
                _Alert.ShowAlert("تم حذف الخدمة بنجاح", AlertType.Success);
            }
            else
            {
                _Alert.ShowAlert("فشل في حذف الخدمة", AlertType.Error);
            }
            await LoadBarbersAsync();
        }

        // ================================================
        //  إضافة شفت جديد
        // ================================================
        private void StartAddShift(int barberId)
        {
            // The form opens on this barber with default values: the first day, 09:00 and 17:00.
            // These defaults parse under ShiftTimeFormat, so confirming without edits sends a
            // nine-to-five shift.
            addingShiftBarberId = barberId;
            newShiftSelectedDay = "السبت";
            newShiftStartTimeString = "09:00";
            newShiftEndTimeString = "17:00";
        }

        private void CancelAddShift()
        {
            addingShiftBarberId = 0;
        }

        private async Task ConfirmAddShift()
        {
            // Only H:MM or HH:MM is taken, so "9:00" and "09:00" both give 9 hours and a bare
            // number such as "17" is refused. Start and end are not compared here, so whatever
            // order was typed is sent on.
            if (!TimeSpan.TryParseExact(newShiftStartTimeString, ShiftTimeFormat, CultureInfo.InvariantCulture, out var startTime) ||
                !TimeSpan.TryParseExact(newShiftEndTimeString, ShiftTimeFormat, CultureInfo.InvariantCulture, out var endTime))
            {
                _Alert.ShowAlert("تنسيق الوقت غير صحيح (HH:MM)", AlertType.Error);
                return;
            }

            // The indexer throws if the value is not a key. It only holds values from the select
            // or the default, all of which are keys.
            string englishDay = ArabicToEnglishDays[newShiftSelectedDay];
            // The barber id, the English day name and both parsed TimeSpan values go to the
            // schedule service in one DTO.
            var result = await _BarberSchedule.AddScheduleByDay(new CreateBarberScheduleDto()
            {
                BarberId = addingShiftBarberId,
                DayName = englishDay,
                StartHour = startTime,
                EndHour = endTime
            });

            if (result.IsSucceeded)
            {
                _Alert.ShowAlert("تم إضافة الشفت بنجاح", AlertType.Success);
            }
            else
            {
                _Alert.ShowAlert("فشل في إضافة الشفت", AlertType.Error);
            }
            // The form closes and the list reloads after any response, so typed times are kept
            // only when parsing fails above.
            addingShiftBarberId = 0;
            await LoadBarbersAsync();
        }

        // ================================================
        //  تحرير شفت
        // ================================================
        private void StartEditShift(BarberScheduleModel shift)
        {
            editingShiftId = shift.Id;
            // A stored day name with no matching dictionary value gives a null Key. The fallback
            // then selects the first day, so the select always holds a valid key.
            editingShiftSelectedDay = ArabicToEnglishDays.FirstOrDefault(kv => kv.Value == shift.DayName).Key ?? "السبت";
            // This uses the same hh\:mm format as the display, so an unchanged edit round-trips
            // through TryParseExact in ConfirmEditShift to the same hours and minutes.
            editingShiftStartTimeString = shift.StartHour.ToString(@"hh\:mm");
            editingShiftEndTimeString = shift.EndHour.ToString(@"hh\:mm");
        }

        private void CancelEditShift()
        {
            editingShiftId = 0;
        }

        private async Task ConfirmEditShift()
        {
            // Both times must parse under ShiftTimeFormat, and either one failing stops the save
            // with the form still open. For example, 8:30 parses to 8 hours 30 minutes, while 8.30
            // is refused.
            if (!TimeSpan.TryParseExact(editingShiftStartTimeString, ShiftTimeFormat, CultureInfo.InvariantCulture, out var startTime) ||
                !TimeSpan.TryParseExact(editingShiftEndTimeString, ShiftTimeFormat, CultureInfo.InvariantCulture, out var endTime))
            {
                _Alert.ShowAlert("تنسيق الوقت غير صحيح (HH:MM)", AlertType.Error);
                return;
            }

            // editingShiftSelectedDay always comes from StartEditShift or the select, so it is a
            // key of ArabicToEnglishDays here.
            string englishDay = ArabicToEnglishDays[editingShiftSelectedDay];
            var result = await _BarberSchedule.EditScheduleById(new UpdateBarberScheduleDto()
            {
                Id = editingShiftId,
                DayName = englishDay,
                StartHour = startTime,
                EndHour = endTime
            });

            if (result.IsSucceeded)
            {
                _Alert.ShowAlert("تم تعديل الشفت بنجاح", AlertType.Success);
            }
            else
            {
                _Alert.ShowAlert("فشل في تعديل الشفت", AlertType.Error);
            }

            // The edit form closes and the list reloads whatever the result, so after a failure
            // the stored shift is shown again.
            editingShiftId = 0;
            await LoadBarbersAsync();
        }

        private async Task DeleteShift(int shiftId)
        {
            // The shift's Id is sent, and the list is reloaded after both success and failure.
            var result = await _BarberSchedule.RemoveScheduleByDay(shiftId);
            if (result.IsSucceeded)
            {
                _Alert.ShowAlert("تم حذف الشفت بنجاح", AlertType.Success);
            }
            else
            {
                _Alert.ShowAlert("فشل في حذف الشفت", AlertType.Error);
            }
            // Reloading after a failed delete still brings the view in line with the stored
            // schedules.
            await LoadBarbersAsync();
        }
    }
}
