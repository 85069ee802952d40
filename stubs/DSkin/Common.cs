// Stand-in for DSkin's shared enums and style holders (DSkin.Common, the enums of DSkin.Forms,
// DSkin.Controls and DSkin.DirectUI). Style values are only held.
using System.Drawing;

namespace DSkin.Common
{
    public enum RoundStyle { None, All }

    /// <summary>
    /// Border colours and widths of a control; held only.
    /// </summary>
    public class ControlBorders
    {
        public Color AllColor { get; set; }
        public Color BottomColor { get; set; }
        public Color LeftColor { get; set; }
        public Color RightColor { get; set; }
        public Color TopColor { get; set; }
        public int AllWidth { get; set; }
        public int BottomWidth { get; set; }
        public int LeftWidth { get; set; }
        public int RightWidth { get; set; }
        public int TopWidth { get; set; }
    }

    /// <summary>
    /// Background and border rendering settings; held only.
    /// </summary>
    public class BackgroundRender
    {
        public bool RenderBorders { get; set; } = true;
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }
    }
}

namespace DSkin.Forms
{
    public enum MoveModes { None, Form }
}

namespace DSkin.Controls
{
    public enum GridLineShowModes { None, Horizontal, Both }
}

namespace DSkin.DirectUI
{
    public enum ButtonStyles { Normal, Bright_Shining }
}
