/*
 * Wraps one Style as a tree node and, through LoadChildren, builds a child node for every child
 * style, so building a root builds its whole subtree with every node expanded.
 */
using PrivaNex.Civil3D.Styles.Data;

namespace PrivaNex.Civil3D.LabelMultiple.SelectStyle
{
    public class StyleViewModel : TreeViewItemViewModel
    {
        public Style Style;

        public string Name { get { return Style.Name; } }

        public StyleViewModel(Style style) : this(null, style)
        {

        }

       
        public StyleViewModel(TreeViewItemViewModel parent, Style style) : base(parent)
        {
            Style = style;
            LoadChildren();
            // Setting this also expands every ancestor node, through the base setter.
            IsExpanded = true;
        }

        protected override void LoadChildren()
        {
            foreach (var s in Style.Children)
            {
                Children.Add(new StyleViewModel(this, s));

            }
        }
    }
}
