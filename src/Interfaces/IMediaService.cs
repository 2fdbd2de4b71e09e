/*
 * Declares resizing image bytes to a given width and height, returning bytes.
 */
using System;

namespace FenneMex.Interfaces
{
    public interface IMediaService
    {
        Byte[] ResizeImage(Byte[] imageData, float width, float height);
    }
}
