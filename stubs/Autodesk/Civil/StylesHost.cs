// Stands in for the host (AutoCAD): what the style parts call besides the styles: the open
// documents as a collection, true and colour-book colours compared by value, and the colour and
// lineweight dialogs (a colour index, or a lineweight, chosen in a small form).
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public partial class DocumentCollection : IEnumerable
    {
        public IEnumerator GetEnumerator() => documents.ToList().GetEnumerator();
    }
}

namespace Autodesk.AutoCAD.Colors
{
    public partial class Color
    {
        private byte red, green, blue;
        private string colorName;

        public static Color FromRgb(byte red, byte green, byte blue) => new Color(ColorMethod.ByColor, 0) { red = red, green = green, blue = blue };
        public static Color FromNames(string colorName, string bookName) => new Color(ColorMethod.ByColor, 0) { colorName = colorName, BookName = bookName };
        public string BookName { get; private set; }
        public string ColorNameForDisplay => BookName != null ? colorName : ColorMethod == ColorMethod.ByColor ? red + "," + green + "," + blue : ToString();

        public override bool Equals(object obj) =>
            obj is Color other && other.ColorMethod == ColorMethod && other.ColorIndex == ColorIndex && other.red == red && other.green == green && other.blue == blue
            && other.colorName == colorName && other.BookName == BookName;

        public override int GetHashCode() => ColorNameForDisplay.GetHashCode();
    }
}

namespace Autodesk.AutoCAD.Windows
{
    public partial class ColorDialog : Form
    {
        private readonly NumericUpDown index = new NumericUpDown { Minimum = 1, Maximum = 255, Value = 7 };

        public ColorDialog()
        {
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Top = 30 };
            Controls.AddRange(new Control[] { index, ok });
            AcceptButton = ok;
        }

        /// <summary>Index 0 is ByBlock and 256 ByLayer.</summary>
        public bool IncludeByBlockByLayer
        {
            get => index.Minimum == 0;
            set { index.Minimum = value ? 0 : 1; index.Maximum = value ? 256 : 255; }
        }

        public Color Color =>
            index.Value == 0 ? Color.FromColorIndex(ColorMethod.ByBlock, 0) : index.Value == 256 ? Color.FromColorIndex(ColorMethod.ByLayer, 256) : Color.FromColorIndex(ColorMethod.ByAci, (short)index.Value);
    }

    public partial class LineWeightDialog : Form
    {
        private readonly ComboBox list = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        public LineWeightDialog()
        {
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Top = 30 };
            Controls.AddRange(new Control[] { list, ok });
            AcceptButton = ok;
            IncludeByBlockByLayer = false;
        }

        public bool IncludeByBlockByLayer
        {
            get => list.Items.Contains(LineWeight.ByLayer);
            set
            {
                list.Items.Clear();
                list.Items.AddRange(System.Enum.GetValues(typeof(LineWeight)).Cast<object>().Where(w => value || (LineWeight)w > LineWeight.ByBlock).ToArray());
                list.SelectedIndex = 0;
            }
        }

        public LineWeight LineWeight => (LineWeight)list.SelectedItem;
    }
}
