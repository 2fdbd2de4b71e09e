// Stands in for Xamarin.Forms.ExportRendererAttribute (defined in Xamarin.Forms.Platform.Android): registers a
// native renderer for a Forms element type, found by Forms.Init.
using System;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }
}
