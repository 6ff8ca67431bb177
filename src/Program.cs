// Starts the app in place of the phone's MAUI WebView host, which can't run here: ASP.NET Core
// serves the same components to a browser at http://localhost:5000, rendered on the server, with
// no prerendering, as a WebView shows them.
using ClientSide.Components;
using ClientSide.Services;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddClientServices(new HttpClient { BaseAddress = new Uri(builder.Configuration["ApiBaseAddress"]!) });

var app = builder.Build();

app.MapStaticAssets();
app.UseAntiforgery();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();

app.Run();
