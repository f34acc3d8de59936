// Stand-in for gifLibWpf's GifImage (outside code that no registry serves here). The project's
// screens only name one in XAML as a waiting sign and show or hide it; a plain WPF Image does that.
using System.Windows.Controls;

namespace GifImageLib
{
    public class GifImage : Image
    {
    }
}
