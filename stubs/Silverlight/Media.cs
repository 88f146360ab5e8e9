// Stand-in for Silverlight's System.Windows.Media and System.Windows.Media.Imaging: only the types and members
// that RoadRush and LanneRio use.
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;

namespace System.Windows.Media
{
    /// <summary>
    /// Rendering is raised once a frame by the plug-in's host part.
    /// </summary>
    public static class CompositionTarget
    {
        public static event EventHandler Rendering;

        internal static void OnRendering() { Rendering?.Invoke(null, EventArgs.Empty); }
        internal static void Reset() { Rendering = null; }
    }

    public abstract class Transform : DependencyObject
    {
    }

    public sealed class RotateTransform : Transform
    {
        public double Angle { get; set; }
    }

    public abstract class ImageSource : DependencyObject
    {
    }
}

namespace System.Windows.Media.Imaging
{
    public sealed class BitmapImage : ImageSource
    {
        static readonly Dictionary<string, int[]> sizes = new Dictionary<string, int[]>();

        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; set; }

        /// <summary>
        /// Width and height in pixels of the PNG that the URI names, relative to the application's assembly as
        /// inside a XAP; 0 by 0 where there is no such image.
        /// </summary>
        internal int[] PixelSize
        {
            get
            {
                string path = Path.Combine(Path.GetDirectoryName(Application.Current.GetType().Assembly.Location), UriSource.OriginalString);
                if (!sizes.TryGetValue(path, out int[] size))
                {
                    size = new int[2];
                    if (File.Exists(path))
                    {
                        // The PNG header holds the width and height, big-endian, at bytes 16 and 20.
                        byte[] head = new byte[24];
                        using (FileStream file = File.OpenRead(path)) file.ReadExactly(head);
                        size[0] = BinaryPrimitives.ReadInt32BigEndian(head.AsSpan(16));
                        size[1] = BinaryPrimitives.ReadInt32BigEndian(head.AsSpan(20));
                    }
                    sizes[path] = size;
                }
                return size;
            }
        }
    }
}

// Imported by the game's files and unused: one empty type each.
namespace System.Windows.Media.Animation
{
    public sealed class Storyboard
    {
    }
}

namespace System.Windows.Ink
{
    public sealed class Stroke
    {
    }
}

namespace System.Windows.Documents
{
    public sealed class LineBreak
    {
    }
}
