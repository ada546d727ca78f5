/*
 * Builds a tree of style nodes from a style collection. It pre-selects either the starting style,
 * matched by handle, or the first root when no starting style is given. On OK it searches the tree
 * depth-first for the selected node and stores it in SelectedStyleViewModel, which the caller
 * reads after the dialog closes.
 */
using System.Collections.Generic;
using PrivaNex.Civil3D.Styles.Data;
using PrivaNex.WPF;
using PrivaNex.WPF.ViewModel;

namespace PrivaNex.Civil3D.LabelMultiple.SelectStyle
{
    public class ViewModel : ViewModelBase
    {
        public List<StyleViewModel> StyleViewModels { get; set; }
        public StyleViewModel SelectedStyleViewModel { get; set; }

        private readonly Style _startingStyle;


        public RelayCommand OKCommand
        {
            get
            {
                // A new command is made on every read of the property, and it has no can-execute
                // check.
                return new RelayCommand(e => { ok(); });
            }
        }


        public ViewModel(IEnumerable<Style> styleCollection, Style startingStyle)
        {
            _startingStyle = startingStyle;
            StyleViewModels = new List<StyleViewModel>();

            foreach (var s in styleCollection)
            {
                StyleViewModels.Add(new StyleViewModel(s));
            }

            if (startingStyle == null)
            {
                // With no starting style the first root is selected. An empty collection would
                // throw here on index 0.
                StyleViewModels[0].IsSelected = true;
            }
            else
                setSelected(StyleViewModels);
        }


        private void ok()
        {
            SelectedStyleViewModel = getSelected(StyleViewModels);
        }
        /// <summary>
        /// Pre-order search: a node is checked before its children, and the first selected node
        /// found is returned. If several are selected, the one earliest in the tree wins; null
        /// means none is selected.
        /// </summary>
        private StyleViewModel getSelected(IEnumerable<TreeViewItemViewModel> styleViewModels)
        {


            foreach (StyleViewModel s in styleViewModels)
            {
                if (s.IsSelected) return s;


                var found = getSelected(s.Children);

                if (found != null) return found;
            }

            return null;
        }


        /// <summary>
        /// Returns true once a node whose handle equals the starting style's handle is selected,
        /// which ends the loop at every level of the recursion. Returns false if no node matches,
        /// and then nothing is selected.
        /// </summary>
        private bool setSelected(IEnumerable<TreeViewItemViewModel> styleViewModels)
        {


            foreach (var s in styleViewModels)
            {
                var m = s as StyleViewModel;
                if (m.Style.Handle == _startingStyle.Handle)
                {
                    m.IsSelected = true;
                    return true;
                }

                var found = setSelected(m.Children);

                if (found) return true;

            }

            return false;
        }
    }
}
