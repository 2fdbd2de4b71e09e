/*
 * Plain data holder for a menu entry's title, description and image name.
 */
namespace FenneMex.Views.Drawer
{
    public class DrawerMenuItems
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string Image { get; set; }
    }
}
