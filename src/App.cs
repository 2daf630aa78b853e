/*
 * Renders the page shell as a component: a doctype, html and body, a script that defines
 * window.saveAsFile, the Routes component and the Blazor web script. saveAsFile wraps the bytes in
 * a Blob, points a new link at an object URL for it, sets the link's download name and clicks the
 * link, so the browser saves the file. Routes passes this assembly to the Router and renders each
 * matched route with RouteView.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;

namespace BlazorApp1
{
    /// <summary>
    /// The HTML document. saveAsFile is what the grid's Excel export calls to hand its file to the browser.
    /// </summary>
    public class App : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<!DOCTYPE html>");
            builder.OpenElement(1, "html");
            builder.OpenElement(2, "body");
            builder.AddMarkupContent(3, "<script>window.saveAsFile = (name, bytes) => { const link = document.createElement('a'); link.download = name; link.href = URL.createObjectURL(new Blob([bytes])); link.click(); };</script>");
            builder.OpenComponent<Routes>(4);
            // Without this render mode, Routes and the pages under it would render as static HTML,
            // and the grid's click handlers would never run.
            builder.AddComponentRenderMode(RenderMode.InteractiveServer);
            builder.CloseComponent();
            builder.AddMarkupContent(5, "<script src=\"_framework/blazor.web.js\"></script>");
            builder.CloseElement();
            builder.CloseElement();
        }
    }

    public class Routes : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Router>(0);
            // The router looks in this assembly for components that declare a route.
            builder.AddAttribute(1, "AppAssembly", typeof(Routes).Assembly);
            builder.AddAttribute(2, "Found", (RenderFragment<RouteData>)(routeData => routeBuilder =>
            {
                routeBuilder.OpenComponent<RouteView>(3);
                routeBuilder.AddAttribute(4, "RouteData", routeData);
                routeBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
