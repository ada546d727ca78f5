/*
 * Base node for the style tree. It holds a fixed parent link and a child list, and raises change
 * notifications for the expanded and selected flags that a tree view binds to. Subclasses fill
 * Children by overriding LoadChildren. The base constructor does not call LoadChildren, so a
 * subclass must call it itself, as StyleViewModel does.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using PrivaNex.WPF.ViewModel;


namespace PrivaNex.Civil3D.LabelMultiple.SelectStyle
{
    public class TreeViewItemViewModel : ViewModelBase
    {
        #region Data

        private readonly List<TreeViewItemViewModel> _children;
        private readonly TreeViewItemViewModel _parent;

        private bool _isExpanded;
        private bool _isSelected;

        #endregion // Data

        #region Constructor

        protected TreeViewItemViewModel(TreeViewItemViewModel parent)
        {
            _parent = parent;

            _children = new List<TreeViewItemViewModel>();
        }

        #endregion // Constructor

        #region Presentation Members

        #region Children



        /// <summary>
        /// The list itself is returned, not a copy, so subclasses add nodes to it directly.
        /// </summary>
        public List<TreeViewItemViewModel> Children
        {
            get { return _children; }
        }

        #endregion // Children

        #region IsExpanded

        /// <summary>
        /// Gets/sets whether the TreeViewItem 
        /// associated with this object is expanded.
        /// </summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                // A notification is raised only on a real change. The parent walk below runs on
                // every set to true, so setting a node that is already expanded still re-asserts
                // every ancestor.
                if (value != _isExpanded)
                {
                    _isExpanded = value;
                    OnPropertyChanged("IsExpanded");
                }

                // Expand all the way up to the root.
                if (_isExpanded && _parent != null)
                    _parent.IsExpanded = true;
            }
        }

        #endregion // IsExpanded

        #region IsSelected

        /// <summary>
        /// Gets/sets whether the TreeViewItem 
        /// associated with this object is selected.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Selection is not passed to parent or child nodes, so this class alone does not
                // stop several nodes from being selected at once.
                if (value != _isSelected)
                {
                    _isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        #endregion // IsSelected

        /// <summary>
        /// Empty by default, and nothing in this class calls it.
        /// </summary>
        protected virtual void LoadChildren()
        {
        }

        #region Parent

        public TreeViewItemViewModel Parent { get { return _parent; } }

        #endregion // Parent

        #endregion // Presentation Members

        
    }
}
