/*
 * A check-box tree node in which a definite tick or untick spreads down to every descendant. Each
 * change then re-derives the state of three-state ancestors, one level at a time, up the chain.
 */
using System.Collections.Generic;

namespace PrivaNex.WPF.ViewModel
{
    /// <summary>
    /// A node of a check-box tree. Ticking a node ticks its children; a parent's tick is derived
    /// from its children (null when they differ). Subclasses fill Children through LoadChildren.
    /// </summary>
    public class TreeViewItemViewModel : ViewModelBase
    {
        private readonly TreeViewItemViewModel _parent;
        private readonly bool _isThreeState;
        private bool _isExpanded;
        /// <summary>
        /// Nodes start unticked rather than indeterminate.
        /// </summary>
        private bool? _isChecked = false;

        protected TreeViewItemViewModel(TreeViewItemViewModel parent, bool isThreeState)
        {
            _parent = parent;
            _isThreeState = isThreeState;
            Children = new List<TreeViewItemViewModel>();
        }

        public List<TreeViewItemViewModel> Children { get; }

        public TreeViewItemViewModel Parent => _parent;

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (value == _isExpanded) return;
                _isExpanded = value;
                OnPropertyChanged("IsExpanded");
            }
        }

        public bool? IsChecked
        {
            get { return _isChecked; }
            set { setIsChecked(value, true, true); }
        }

        private void setIsChecked(bool? value, bool updateChildren, bool updateParent)
        {
            // Returning on an unchanged value stops repeated notifications and ends the upward
            // walk once an ancestor's derived state stays the same.
            if (value == _isChecked) return;
            _isChecked = value;

            // Null is never pushed down, so a parent turning indeterminate leaves its children as
            // they are.
            if (updateChildren && value.HasValue)
                foreach (var child in Children)
                    child.setIsChecked(value, true, false);

            // A two-state parent keeps its own value whatever its children hold.
            if (updateParent && _parent != null && _parent._isThreeState)
                _parent.verifyCheckState();

            OnPropertyChanged("IsChecked");
        }

        private void verifyCheckState()
        {
            // With no children the result stays null. Example: children true, true, false give
            // state true, then null at the third child, which differs.
            bool? state = null;
            for (var i = 0; i < Children.Count; i++)
            {
                var current = Children[i].IsChecked;
                if (i == 0)
                    state = current;
                else if (state != current)
                {
                    state = null;
                    break;
                }
            }
            // updateChildren is false so the derived state does not overwrite the children it came
            // from, and updateParent carries the change up the chain.
            setIsChecked(state, false, true);
        }

        protected virtual void LoadChildren()
        {
        }
    }
}
