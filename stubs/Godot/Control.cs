// Stands in for the Godot 3 engine: 2D interface nodes; what they would draw is traced.
using System.Text.RegularExpressions;

namespace Godot
{
    public class Control : Node
    {
        private bool visible = true;

        public bool Visible
        {
            get => visible;
            set => GD.TraceVisible(this, ref visible, value);
        }

        public void Show() => Visible = true;

        public void Hide() => Visible = false;
    }

    public class Button : Control { }

    public class ViewportContainer : Control { }

    public class RichTextLabel : Control
    {
        private string bbcodeText = "";

        public string BbcodeText
        {
            get => bbcodeText;
            set
            {
                if (bbcodeText != value)
                {
                    bbcodeText = value;
                    GD.Trace(this, "text \"" + Text + "\"");
                }
            }
        }

        /// <summary>The BBCode text without its [tags]; setting it sets both.</summary>
        public string Text
        {
            get => Regex.Replace(bbcodeText, @"\[[^\]]*\]", "");
            set => BbcodeText = value;
        }

        public float PercentVisible { get; set; } = 1;
    }
}
