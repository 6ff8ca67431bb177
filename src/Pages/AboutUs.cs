/*
 * Renders a barbershop about page as a hand-built Blazor component with shop details, a selectable
 * list of barbers with each one's weekly hours, and a video gallery that shows one video at a
 * time. OnInitializedAsync loads the barbers and then the gallery items from injected services.
 * BuildRenderTree draws whatever state exists at each render, and shows loading or empty messages
 * until data arrives. Clicking a barber card sets SelectedBarber, which adds a table with one row
 * per day. The arrow handlers move currentVideoIndex around the list, and OnAfterRenderAsync
 * compares it with playedVideoIndex to call the JavaScript playVideo function once for each newly
 * shown video.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ClientSide.Services.InterFace;
using Domain.DatabaseModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.Maui.ApplicationModel;

namespace ClientSide.Components.Pages
{
    /// <summary>
    /// Registers the component at the /aboutus path so the router can reach it; the route takes no
    /// parameters.
    /// </summary>
    [Route("/aboutus")]
    public class AboutUs : ComponentBase
    {
        /// <summary>
        /// Indexed by string keys to get the localized labels used throughout BuildRenderTree.
        /// </summary>
        [Inject] private LocalizationService Lang { get; set; } = default!;

        // قائمة الحلاقين
        private List<BarberModel>? Barbers;
        // الحلاق المختار
        private BarberModel? SelectedBarber;

        // فيديوهات معرض الصور
        private List<PreviewImageModel> GalleryVideos = new();

        // الفيديو الحالي
        private int currentVideoIndex = 0;
        // The video that playVideo last started, so each newly shown one is started once.
        private int playedVideoIndex = -1;

        /// <summary>
        /// Used only to call the global playVideo function, from OnAfterRenderAsync and from both
        /// arrow handlers.
        /// </summary>
        [Inject] IJSRuntime js { get; set; } = default!;
        /// <summary>
        /// Supplies the gallery items; LoadGalleryVideos keeps only the ones flagged IsVideo.
        /// </summary>
        [Inject] private IImageService _Video { get; set; } = default!;
        /// <summary>
        /// Source of the barber list; each barber carries the BarberSchedules that
        /// GetGroupedSchedules reads.
        /// </summary>
        [Inject] private IBarberService BarberService { get; set; } = default!;

        /// <summary>
        /// Emitted raw as the first frame of every render, so the rtl layout, the card and table
        /// styles and the 768px and 1024px breakpoints apply to all the markup after it.
        /// </summary>
        private const string PageStyle = """
<style>
    /* تنسيق عام للصفحة */
    .about-container {
        max-width: 900px;
        margin: 0 auto;
        padding: 1.5rem;
        font-family: 'Segoe UI', Tahoma, Geneva, Verdana, sans-serif;
        direction: rtl;
        text-align: center;
        background-color: #fafafa;
    }

    .main-image {
        width: 100%;
        border-radius: 8px;
        box-shadow: 0 4px 15px rgba(0, 0, 0, 0.2);
        margin-bottom: 1rem;
    }

    .shop-info {
        background-color: #fff;
        border-radius: 8px;
        box-shadow: 0 4px 10px rgba(0, 0, 0, 0.1);
        padding: 1.5rem;
        margin-bottom: 1.5rem;
        animation: fadeIn 0.8s ease-in-out;
        position: relative;
    }

    .shop-info h2 {
        margin: 0.5rem 0;
        color: #333;
    }

    .shop-details {
        text-align: left;
        margin: 0.5rem 0;
        font-size: 0.95rem;
        color: #555;
        line-height: 1.4;
    }

    .shop-details p {
        margin: 0.3rem 0;
    }

    .icon-row {
        margin-top: 0.5rem;
    }

    .icon-row img {
        width: 32px;
        height: 32px;
        margin: 0 0.5rem;
    }

    .waze-button {
        display: inline-block;
        background-color: #0a84ff;
        color: #fff;
        padding: 0.6rem 1rem;
        border-radius: 4px;
        text-decoration: none;
        font-size: 0.95rem;
        margin-top: 1rem;
        transition: background-color 0.3s ease, transform 0.2s ease;
    }

    .waze-button:hover {
        background-color: #006fce;
        transform: scale(1.05);
    }

    /* ===============  قسم الحلاقين  =============== */

    .barber-list {
        margin: 2rem 0 1rem;
        position: relative;
        display: flex;
        flex-wrap: wrap;
        justify-content: center;
        gap: 0.5rem;
    }

    .barber-list h3 {
        flex-basis: 100%;
        margin-bottom: 1rem;
    }

    /* بطاقة الحلاق */
    .barber-card {
        background-color: #fff;
        color: #444;
        padding: 0.8rem 1.2rem;
        border-radius: 6px;
        cursor: pointer;
        transition: color 0.3s, background-color 0.3s, transform 0.2s;
        font-size: 1rem;
        box-shadow: 0 2px 5px rgba(0,0,0,0.15);
        position: relative;
    }
    .barber-card:hover {
        transform: translateY(-3px);
        background-color: #f7f7f7;
    }

    /* الحلاق المختار + الخط السفلي المتحرك */
    .barber-card.selected {
        font-weight: bold;
        color: #0078D7;
    }
    .barber-card.selected::after {
        content: "";
        position: absolute;
        left: 10%;
        right: 10%;
        bottom: 0;
        height: 3px;
        background-color: #0078D7;
        border-radius: 2px;
        transform: scaleX(0);
        transform-origin: left;
        animation: underlineExpand 0.3s forwards;
    }
    @keyframes underlineExpand {
        to {
            transform: scaleX(1);
        }
    }

    /* =============== جدول المواعيد  =============== */
    .schedule-table {
        width: 100%;
        border-collapse: separate;
        border-spacing: 0;
        margin-top: 1rem;
        overflow: hidden;
        border-radius: 10px;
        box-shadow: 0 2px 5px rgba(0,0,0,0.15);
    }

    .schedule-table thead {
        background-color: #0078D7;
        color: #fff;
    }

    .schedule-table th, .schedule-table td {
        padding: 0.8rem;
        text-align: center;
    }

    .schedule-table th {
        font-weight: normal;
    }

    .schedule-table tbody tr {
        background-color: #fff;
        transition: background-color 0.2s;
    }

    .schedule-table tbody tr:hover {
        background-color: #f2f8ff;
    }

    .schedule-table tbody tr:not(:last-child) {
        border-bottom: 1px solid #ddd;
    }

    /* =============== معرض الفيديوهات  =============== */
    .video-gallery {
        margin: 2rem auto;
        position: relative;
        max-width: 900px;
    }

    .video-gallery h3 {
        margin-bottom: 1rem;
        text-align: center;
        color: #333;
    }

    .video-slider {
        position: relative;
        overflow: hidden;
        border-radius: 8px;
        box-shadow: 0 4px 15px rgba(0, 0, 0, 0.2);
        max-width: 100%;
        margin: 0 auto;
    }

    .video-thumbnail {
        width: 100%;
        height: auto;
        display: block;
        object-fit: cover;
    }

    .arrow {
        position: absolute;
        top: 50%;
        transform: translateY(-50%);
        font-size: 2rem;
        color: white;
        background: rgba(0, 0, 0, 0.5);
        padding: 0.5rem;
        border-radius: 50%;
        cursor: pointer;
        user-select: none;
    }

    .arrow.left {
        left: 10px;
    }

    .arrow.right {
        right: 10px;
    }

    .arrow:hover {
        background: rgba(0, 0, 0, 0.7);
    }

    /* =============== الحقوق والرابط  =============== */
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

    /* =============== انيميشن  =============== */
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

    /* تحسين الاستجابة لأجهزة التابلت و iPad */
    @media (min-width: 768px) {
        .about-container {
            max-width: 750px;
        }
        .shop-info {
            padding: 1.5rem;
        }
        .waze-button {
            padding: 0.8rem 1.2rem;
            font-size: 1rem;
        }
        .barber-card {
            padding: 1rem 1.5rem;
            font-size: 1rem;
        }
        .schedule-table th,
        .schedule-table td {
            padding: 1rem;
            font-size: 1rem;
        }
        .video-gallery {
            max-width: 750px;
        }
    }

    @media (min-width: 1024px) {
        .about-container {
            max-width: 900px;
        }
        .video-gallery {
            max-width: 900px;
        }
    }
</style>
""";

        /// <summary>
        /// Static markup added with AddMarkupContent, so it is inserted as HTML rather than encoded
        /// text, and it is not localized through Lang.
        /// </summary>
        private const string ShopDetailsMarkup = """
<div dir="rtl" class="shop-details"><p><strong>מיקום :</strong> עיר לדוגמה, רחוב הדוגמה </p>
            <p><strong>בעל  חנות: </strong> ישראל ישראלי
            </p>
            <p><strong>מספר טלפון:</strong> 050-000-0000</p></div>
""";

        /// <summary>
        /// Three decorative icons loaded from remote image URLs; they do not appear when the device
        /// cannot reach those URLs.
        /// </summary>
        private const string IconRowMarkup = """
<div class="icon-row"><img src="https://cdn-icons-png.flaticon.com/512/3173/3173680.png" alt="مقص" class="icon">
            <img src="https://cdn-icons-png.flaticon.com/512/3173/3173672.png" alt="موس" class="icon">
            <img src="https://cdn-icons-png.flaticon.com/512/3173/3173675.png" alt="مشط" class="icon"></div>
""";

        /// <summary>
        /// Footer markup whose link opens in a new browsing context because of its target
        /// attribute.
        /// </summary>
        private const string DeveloperRightsMarkup = """
<div class="developer-rights">
        &copy; حقوق المبرمج: فلان الفلاني
        | <a href="https://policies.example/privacy-policy" target="_blank" class="policy-link">
            سياسة الخصوصية
        </a></div>
""";

        // سكريبت لتشغيل الفيديو
        private const string PlayVideoScript = """
<script>
    function playVideo() {
        const video = document.getElementById("autoVideo");
        if (video) {
            // تأكد من تعيين muted من JS كـ احتياط
            video.muted = true;
            video.play().catch(err => {
                console.warn("Autoplay failed:", err);
            });
        }
    }
</script>
""";

        /// <summary>
        /// Each sequence number is a constant tied to one call site, and the diff matches frames
        /// between renders by these numbers, so they must stay literal and unchanged. Loop bodies
        /// reuse the same numbers for every item, and gaps in the numbering are allowed.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, PageStyle);

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "about-container");
            // The relative path resolves against the app's static web content.
            builder.AddMarkupContent(3, "<img src=\"Image/SelvoVanImage.jpg\" alt=\"صورة المحل\" class=\"main-image\">");

            // معلومات المحل
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "shop-info");

            builder.OpenElement(6, "h2");
            // The heading is the localized "Place" text followed by a fixed shop name.
            builder.AddContent(7, Lang["Place"]);
            builder.AddContent(8, " JalraRex");
            builder.CloseElement();

            builder.AddMarkupContent(10, ShopDetailsMarkup);
            builder.AddMarkupContent(11, IconRowMarkup);

            builder.OpenElement(12, "button");
            // Binds the click to OpenWaze; the event callback also triggers a re-render once the
            // handler completes.
            builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenWaze));
            builder.AddAttribute(14, "class", "waze-button");
            builder.AddContent(15, Lang["Waze"]);
            builder.AddMarkupContent(16, " Waze");
            builder.CloseElement();

            builder.CloseElement();

            // قائمة الحلاقين
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "barber-list");

            builder.OpenElement(20, "h3");
            builder.AddContent(21, Lang["Chose-BarberDate"]);
            builder.CloseElement();

            // Barbers is null until OnInitializedAsync sets it, and a failed or empty load sets an
            // empty list. In both cases the loading message stays in place of the cards.
            if (Barbers != null && Barbers.Any())
            {
                foreach (var barber in Barbers)
                {
                    builder.OpenElement(22, "div");
                    builder.AddAttribute(23, "class", GetBarberCardClass(barber.Id));
                    // The lambda captures the barber of the current iteration, so each card passes
                    // its own Id to SelectBarber.
                    builder.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectBarber(barber.Id)));
                    builder.AddContent(25, barber.Name);
                    builder.CloseElement();
                }
            }
            else
            {
                builder.OpenElement(26, "p");
                builder.AddContent(27, Lang["Loading-Barber"]);
                builder.CloseElement();
            }

            builder.CloseElement();

            // The schedule heading and table appear only after a card click has set
            // SelectedBarber.
            if (SelectedBarber != null)
            {
                builder.OpenElement(28, "h4");
                builder.AddContent(29, Lang["BarberDates"] + " " + SelectedBarber.Name);
                builder.CloseElement();

                builder.OpenElement(31, "table");
                builder.AddAttribute(32, "class", "schedule-table");

                builder.OpenElement(33, "thead");
                builder.OpenElement(34, "tr");
                builder.OpenElement(35, "th");
                builder.AddContent(36, Lang["BarberDates"]);
                builder.CloseElement();
                builder.OpenElement(38, "th");
                builder.AddContent(39, Lang["From-Time"]);
                builder.CloseElement();
                builder.OpenElement(41, "th");
                builder.AddContent(42, Lang["End-Time"]);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(44, "tbody");
                // Each call rebuilds the grouped list from SelectedBarber; an empty result gives a
                // single row that spans all three columns.
                if (!GetGroupedSchedules().Any())
                {
                    builder.OpenElement(54, "tr");
                    builder.OpenElement(55, "td");
                    builder.AddAttribute(56, "colspan", "3");
                    builder.AddContent(57, Lang["No-BarberTable"]);
                    builder.CloseElement();
                    builder.CloseElement();
                }
                else
                {
                    // Emits one row per day name, in the order the days first appear in
                    // BarberSchedules, because GroupBy keeps first-seen order.
                    foreach (var group in GetGroupedSchedules())
                    {
                        builder.OpenElement(45, "tr");
                        builder.OpenElement(46, "td");
                        builder.AddContent(47, TranslateDay(group.day));
                        builder.CloseElement();
                        builder.OpenElement(49, "td");
                        // A custom TimeSpan format needs the colon escaped. Only hours and minutes
                        // are printed, so 9h30m shows as 09:30 and any days component is dropped.
                        builder.AddContent(50, group.start.ToString(@"hh\:mm"));
                        builder.CloseElement();
                        builder.OpenElement(52, "td");
                        builder.AddContent(53, group.end.ToString(@"hh\:mm"));
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }
                builder.CloseElement();

                builder.CloseElement();
            }

            // معرض الفيديوهات
            builder.OpenElement(58, "div");
            builder.AddAttribute(59, "class", "video-gallery");

            builder.OpenElement(60, "h3");
            builder.AddContent(61, Lang["video-gallery-Title"]);
            builder.CloseElement();

            // An empty list, which is also the state before LoadGalleryVideos finishes, shows the
            // no-videos message instead of the slider.
            if (GalleryVideos != null && GalleryVideos.Any())
            {
                builder.OpenElement(62, "div");
                builder.AddAttribute(63, "class", "video-slider");

                builder.OpenElement(64, "video");
                // Keyed by the video shown, so a new element loads each new source.
                builder.SetKey(GalleryVideos[currentVideoIndex].Id);
                // The id "autoVideo" must match the id that playVideo looks up; if either is
                // renamed, playback silently stops.
                builder.AddAttribute(65, "id", "autoVideo");
                builder.AddAttribute(66, "class", "video-thumbnail");
                // Name-only attributes render as boolean attributes; mobile browsers generally
                // allow inline autoplay only when muted and playsinline are both present.
                builder.AddAttribute(67, "autoplay");
                builder.AddAttribute(68, "muted");
                builder.AddAttribute(69, "controls");
                builder.AddAttribute(70, "playsinline");
                builder.OpenElement(71, "source");
                // Only the current item's Base64Url is rendered, so changing the index replaces
                // this single source.
                builder.AddAttribute(72, "src", GalleryVideos[currentVideoIndex].Base64Url);
                builder.AddAttribute(73, "type", "video/mp4");
                builder.CloseElement();
                // Text inside the video element is shown only by browsers that cannot render the
                // element.
                builder.AddContent(75, Lang["video-gallery-Error"]);
                builder.CloseElement();

                // سهم الرجوع يسار الفيديو
                builder.OpenElement(77, "div");
                builder.AddAttribute(78, "class", "arrow left");
                builder.AddAttribute(79, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, PreviousVideo));
                // Added as markup so the character reference renders as an arrow glyph rather than
                // as literal text.
                builder.AddMarkupContent(80, "&#10094;");
                builder.CloseElement();

                // سهم التقدم يمين الفيديو
                builder.OpenElement(82, "div");
                builder.AddAttribute(83, "class", "arrow right");
                builder.AddAttribute(84, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NextVideo));
                builder.AddMarkupContent(85, "&#10095;");
                builder.CloseElement();

                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(86, "p");
                builder.AddContent(87, Lang["video-gallery-NoVed"]);
                builder.CloseElement();
            }

            builder.CloseElement();

            // حقوق المبرمج + الرابط
            builder.AddMarkupContent(89, DeveloperRightsMarkup);

            builder.CloseElement();

            // Blazor inserts this script without running it, so the page shell defines playVideo.
            builder.AddMarkupContent(91, PlayVideoScript);
        }

        /// <summary>
        /// Opens a fixed navigation link through the MAUI Launcher, which passes it to the device's
        /// default handler; the returned bool is not checked.
        /// </summary>
        private async Task OpenWaze()
        {
            var url = "https://waze.com/ul/SHOP_LOCATION_ID";
            await Launcher.Default.OpenAsync(url);
        }

        /// <summary>
        /// Loads the barbers and then the videos, one after the other. Blazor renders once when the
        /// first await yields and again when the method finishes, so the first frame shows the
        /// loading texts.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // تحميل الحلاقين
            var result = await BarberService.GetBarberListAsync();
            // Requires both success and a non-null value; any other result leaves an empty list,
            // so Barbers is never null after initialization.
            if (result.IsSucceeded && result.Value != null)
            {
                Barbers = result.Value;
            }
            // أو قائمة فارغة إن لم يوجد
            else
            {
                Barbers = new List<BarberModel>();
            }

            // تحميل الفيديوهات
            await LoadGalleryVideos();
        }

        /// <summary>
        /// firstRender is not used; only the comparison with playedVideoIndex decides. Example with
        /// three videos: after loading, played is -1 and current is 0, so playVideo runs. After a
        /// right-arrow click current is 1 and it runs again, and later renders with no index change
        /// skip it.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The videos arrive after the first render, and each arrow click shows another one,
            // so playback starts once the video element that shows it is rendered.
            if (GalleryVideos.Any() && playedVideoIndex != currentVideoIndex)
            {
                // Recorded before the await, so a render that completes while the call is still
                // pending sees this index as already handled.
                playedVideoIndex = currentVideoIndex;
                await js.InvokeVoidAsync("playVideo");
            }
        }

        private async Task LoadGalleryVideos()
        {
            // On failure or a null value, GalleryVideos keeps its current list, which at first is
            // the empty one from its initializer.
            var imagesResult = await _Video.GetVideos();
            if (imagesResult.IsSucceeded && imagesResult.Value is not null)
            {
                GalleryVideos = imagesResult.Value
                    .Where(v => v.IsVideo)
                    .ToList();
            }
        }

        /// <summary>
        /// Looks the id up in Barbers. An id that is not found sets SelectedBarber to null and
        /// hides the table, and clicking the selected card again leaves it selected.
        /// </summary>
        private void SelectBarber(int barberId)
        {
            SelectedBarber = Barbers?.FirstOrDefault(b => b.Id == barberId);
        }

        /// <summary>
        /// Lowercases the name using the current culture and maps the seven English day names to
        /// Arabic; any other value, such as "Sun", is returned unchanged.
        /// </summary>
        private string TranslateDay(string day)
        {
            return day.ToLower() switch
            {
                "sunday" => "الأحد",
                "monday" => "الإثنين",
                "tuesday" => "الثلاثاء",
                "wednesday" => "الأربعاء",
                "thursday" => "الخميس",
                "friday" => "الجمعة",
                "saturday" => "السبت",
                _ => day
            };
        }

        /// <summary>
        /// Groups by the exact DayName string and keeps the earliest StartHour and the latest
        /// EndHour for each day. Shifts of 09:00–12:00 and 14:00–18:00 on one day therefore show as
        /// a single 09:00–18:00 row. Returns an empty list when no barber is selected or the barber
        /// has no schedule collection.
        /// </summary>
        private List<(string day, TimeSpan start, TimeSpan end)> GetGroupedSchedules()
        {
            if (SelectedBarber?.BarberSchedules == null)
                return new();

            return SelectedBarber.BarberSchedules
                .GroupBy(s => s.DayName)
                .Select(g => (g.Key, g.Min(s => s.StartHour), g.Max(s => s.EndHour)))
                .ToList();
        }

        /// <summary>
        /// The selected class adds the bold text and the animated underline from PageStyle; only
        /// the card whose id matches SelectedBarber gets it.
        /// </summary>
        private string GetBarberCardClass(int barberId)
        {
            if (SelectedBarber == null)
                return "barber-card";
            return barberId == SelectedBarber.Id ? "barber-card selected" : "barber-card";
        }

        // التنقل بين الفيديوهات
        private async Task NextVideo()
        {
            if (GalleryVideos.Any())
            {
                // Wraps forward: with three videos, index 2 goes to 0.
                currentVideoIndex = (currentVideoIndex + 1) % GalleryVideos.Count;
                // Only the index changes here; a new video element gets the new Base64Url on the
                // next render. This call still reaches the video shown before, and
                // OnAfterRenderAsync starts the new one muted, since autoplay alone may not.
                await js.InvokeVoidAsync("playVideo");
            }
        }

        private async Task PreviousVideo()
        {
            if (GalleryVideos.Any())
            {
                // C# % keeps the sign of its left operand, so Count is added first to keep the
                // result non-negative: with three videos, index 0 becomes (0 - 1 + 3) % 3 = 2.
                currentVideoIndex = (currentVideoIndex - 1 + GalleryVideos.Count) % GalleryVideos.Count;
                // Makes the same JavaScript call as NextVideo, with the same timing.
                await js.InvokeVoidAsync("playVideo");
            }
        }
    }
}
