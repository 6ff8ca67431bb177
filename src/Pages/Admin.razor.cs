/*
 * Renders the admin page at /Admin as a hand-built Blazor render tree: a header, a bar of five tab
 * buttons, and a main area that hosts the management component for the current tab. Each button's
 * click handler stores its tab in the activeTab field. Because the callback targets this
 * component, Blazor re-renders it afterwards, and BuildRenderTree then picks the matching child
 * component. A block of page CSS is emitted after the container on every render.
 */
using ClientSide.Components.AdminComponents;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace ClientSide.Components.Pages;

[Route("/Admin")]
public class Admin : ComponentBase
{
    private enum AdminTabs { Barbers, Orders, Images, AppManagement,PastOrders }
    /// <summary>
    /// This is the only state the page keeps, so a newly created page opens on the Barbers tab.
    /// </summary>
    private AdminTabs activeTab = AdminTabs.Barbers;

    /// <summary>
    /// AddMarkupContent inserts this raw string literal verbatim as a style element, so its rules
    /// apply page-wide. The bare button and h3 selectors therefore also style the nav buttons and
    /// any child-component markup.
    /// </summary>
    private const string PageStyle = """
        <style>
            /* العنوان */
        h3 {
            text-align: center;
            margin-bottom: 1rem;
        }

        /* حاوية اختيار التاريخ */
        .date-range {
            display: flex;
            flex-wrap: wrap;
            align-items: center;
            gap: 0.5rem;
            justify-content: center;
            margin-bottom: 1rem;
        }

        .date-range label {
            font-weight: bold;
            margin-right: 0.25rem;
        }

        .date-range input[type="date"] {
            padding: 0.3rem;
            font-size: 0.9rem;
        }

        /* زر عرض الطلبات */
        .date-range button {
            padding: 0.4rem 0.8rem;
            font-size: 0.9rem;
            cursor: pointer;
            border: none;
            border-radius: 4px;
            background-color: #2196f3;
            color: #fff;
        }

        /* مؤشر التحميل */
        .loading-indicator {
            text-align: center;
            font-weight: bold;
            margin: 1rem 0;
        }

        /* حاوية الإحصائيات */
        .stats-container {
            display: flex;
            flex-direction: column;
            gap: 0.5rem;
            margin-bottom: 1rem;
            align-items: center;
        }

        .stat-item {
            display: flex;
            gap: 0.5rem;
        }

        .stat-label {
            font-weight: bold;
        }

        /* قائمة الطلبات */
        .orders-list {
            display: flex;
            flex-direction: column;
            gap: 1rem;
            margin-bottom: 1rem;
        }

        /* بطاقة الطلب */
        .order-card {
            background: #fff;
            border-radius: 6px;
            padding: 0.8rem;
            box-shadow: 0 2px 6px rgba(0,0,0,0.1);
            font-size: 0.9rem;
            display: flex;
            flex-direction: column;
            gap: 0.3rem;
        }

        .order-card.canceled {
            opacity: 0.7;
            border-left: 4px solid #f44336;
        }

        /* زر تحميل الملف */
        button {
            cursor: pointer;
            padding: 0.4rem 0.8rem;
            font-size: 0.9rem;
            border: none;
            border-radius: 4px;
            background-color: #4caf50;
            color: #fff;
        }

        </style>
        """;

    /// <summary>
    /// Sequence numbers are fixed literals so Blazor's diffing can match frames between renders,
    /// and each call site here uses a distinct one.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "admin-container");
        builder.AddMarkupContent(2, "<header class=\"admin-header\"><h2>لوحة التحكم</h2></header>\r\n\r\n    ");

        builder.OpenElement(3, "nav");
        builder.AddAttribute(4, "class", "admin-nav");
        // The nav buttons take the odd numbers 5 to 13. RenderNavButton opens a region, so the
        // numbers inside it restart at 0 without clashing.
        RenderNavButton(builder, 5, AdminTabs.Barbers, "👤", "الحلاقون");
        builder.AddMarkupContent(6, "\r\n        ");
        RenderNavButton(builder, 7, AdminTabs.Orders, "📅", "الحجوزات");
        builder.AddMarkupContent(8, "\r\n        ");
        RenderNavButton(builder, 9, AdminTabs.Images, "📷", "الصور");
        builder.AddMarkupContent(10, "\r\n        ");
        RenderNavButton(builder, 11, AdminTabs.AppManagement, "⚙", "التطبيق");
        builder.AddMarkupContent(12, "\r\n        ");
        RenderNavButton(builder, 13, AdminTabs.PastOrders, "☒", "الحجوزات السابقة");
        builder.CloseElement();
        builder.AddMarkupContent(14, "\r\n    \r\n    ");

        builder.OpenElement(15, "main");
        builder.AddAttribute(16, "class", "admin-content animate-fade-in");
        // Only one case runs per render. Switching tabs drops the previous child component, so
        // returning to a tab builds a fresh instance without its earlier state.
        switch (activeTab)
        {
            case AdminTabs.Barbers:
                builder.OpenComponent<BarbersManagement>(17);
                builder.CloseComponent();
                break;
            case AdminTabs.Orders:
                builder.OpenComponent<OrdersManagement>(18);
                builder.CloseComponent();
                break;
            case AdminTabs.Images:
                builder.OpenComponent<ImagesManagement>(19);
                builder.CloseComponent();
                break;
            case AdminTabs.AppManagement:
                builder.OpenComponent<AppManagement>(20);
                builder.CloseComponent();
                break;
            case AdminTabs.PastOrders:
                builder.OpenComponent<PastOrderMangment>(21);
                builder.CloseComponent();
                break;
        }
        builder.CloseElement();

        // This closes the admin-container div, which places the style element after the container
        // rather than inside it.
        builder.CloseElement();
        builder.AddMarkupContent(22, "\r\n");
        builder.AddMarkupContent(23, PageStyle);
    }

    private void RenderNavButton(RenderTreeBuilder builder, int sequence, AdminTabs tab, string icon, string text)
    {
        // The region gives the button its own sequence space, so the fixed numbers 0 to 4 below
        // can repeat across all five calls.
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "button");
        // The lambda captures this call's tab argument, and passing this as the receiver makes
        // Blazor re-render after SetActiveTab.
        builder.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SetActiveTab(tab)));
        // For example, with activeTab at Orders the Orders button gets "nav-btn active", while the
        // others get "nav-btn " with a trailing space.
        builder.AddAttribute(2, "class", "nav-btn " + (activeTab == tab ? "active" : ""));
        // Icon and text are interpolated into markup strings, so they are emitted as HTML rather
        // than as text nodes.
        builder.AddMarkupContent(3, $"<span class=\"icon\">{icon}</span>\r\n            ");
        builder.AddMarkupContent(4, $"<span class=\"text\">{text}</span>");
        builder.CloseElement();
        builder.CloseRegion();
    }

    private void SetActiveTab(AdminTabs tab)
    {
        // No StateHasChanged call is needed, because the event callback already triggers the
        // re-render.
        activeTab = tab;
    }
}
