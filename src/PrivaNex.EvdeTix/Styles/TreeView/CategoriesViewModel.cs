/*
 * Builds a tree of view models from a Drawing's categories for a window with check boxes. A
 * CategoryViewModel's children are either styles or subcategories, a StyleViewModel's children are
 * nested styles, and all of them are created eagerly in their constructors. CategoriesViewModel
 * exposes commands that expand, collapse, check or uncheck every node recursively. On construction
 * it copies each Style.Checked into its node's IsChecked, and the OK command writes the node
 * states back to the styles.
 */
using System.Collections.Generic;
using System.Windows
    ;

using PrivaNex.WPF.ViewModel;

using PrivaNex.WPF;

namespace PrivaNex.EvdeTix.Styles.TreeView
{
    public class CategoriesViewModel : ViewModelBase
    {
        #region fields

        /// <summary>
        /// Source of the category tree and of the file name shown by Filename.
        /// </summary>
        private readonly PrivaNex.Civil3D.Styles.Data.Drawing _drawing;

        private RelayCommand _expandAllCommand;
        private RelayCommand _collapseAllCommand;

        private RelayCommand _checkAllCommand;
        private RelayCommand _checkNoneCommand;

        private RelayCommand _okCommand;

        #endregion            

        #region properties

        /// <summary>
        /// The top-level nodes, one for each category of the drawing, in the drawing's order.
        /// </summary>
        public List<CategoryViewModel> CategoryViewModels { get; set; } 

        public string Filename
        {
            get
            {
                return _drawing.Name;
            }
        }

        public RelayCommand ExpandAllCommand
        {
            get
            {
                return _expandAllCommand;
            }
            set
            {
                _expandAllCommand = value;
                OnPropertyChanged("ExpandAllCommand");
            }
        }

        public RelayCommand CollapseAllCommand
        {
            get
            {
                return _collapseAllCommand;
            }
            set
            {
                _collapseAllCommand = value;
                OnPropertyChanged("CollapseAllCommand");
            }
        }

        public RelayCommand CheckAllCommand
        {
            get
            {
                return _checkAllCommand;
            }
            set
            {
                _checkAllCommand = value;
                OnPropertyChanged("CheckAllCommand");
            }
        }

        public RelayCommand CheckNoneCommand
        {
            get
            {
                return _checkNoneCommand;
            }
            set
            {
                _checkNoneCommand = value;
                OnPropertyChanged("CheckNoneCommand");
            }
        }

        public RelayCommand OKCommand
        {
            get
            {
                return _okCommand;
            }
            set
            {
                _okCommand = value;
                OnPropertyChanged("OKCommand");
            }
        } 
        #endregion

        #region constructor

        public CategoriesViewModel(PrivaNex.Civil3D.Styles.Data.Drawing drawing)
        {
            _drawing = drawing;
            CategoryViewModels = new List<CategoryViewModel>();

            foreach (var category in _drawing.Categories)
            {
                CategoryViewModels.Add(new CategoryViewModel(category));
            }

            // Each command ignores its parameter; the bool argument lets one helper serve both
            // directions.
            ExpandAllCommand = new RelayCommand((param) => expandAll(true));
            CollapseAllCommand = new RelayCommand((param) => expandAll(false));
            CheckAllCommand = new RelayCommand((param) => checkAll(true));
            CheckNoneCommand = new RelayCommand((param) => checkAll(false));
            OKCommand = new RelayCommand((param) => setAllStyleCheckedProperty());

            // Runs after the tree is built, so every style node already exists to receive its
            // stored state.
            getAllStyleCheckedProperty();
        }

        #endregion

        #region expand all collapse all check all check none methods

        private void expandAll(bool value)
        {
            foreach(var vm in CategoryViewModels)
            {
                expand(vm, value);
            }
        }

        /// <summary>
        /// Depth-first over every descendant, style nodes included, so expanding all also opens
        /// nested styles.
        /// </summary>
        private void expand(TreeViewItemViewModel vm, bool value)
        {
            if (vm.IsExpanded != value)
                vm.IsExpanded = value;

            foreach (var item in vm.Children)
            {
                expand(item, value);
            }
        }


        /// <summary>
        /// IsChecked is nullable, so setting true or false here also replaces an undetermined
        /// (null) state on every node.
        /// </summary>
        private void checkAll(bool value)
        {
            foreach (var vm in CategoryViewModels)
            {
                check(vm, value);
            }
        }

        private void check(TreeViewItemViewModel vm, bool value)
        {
            if (vm.IsChecked != value)
                vm.IsChecked = value;

            foreach (var item in vm.Children)
            {
                check(item, value);
            }
        }

        private void getAllStyleCheckedProperty()
        {
            foreach(var vm in CategoryViewModels)
            {
                getStyleCheckedProperty(vm);
            }
        }

        /// <summary>
        /// Only style nodes receive a value; category nodes keep whatever IsChecked they already
        /// have.
        /// </summary>
        private void getStyleCheckedProperty(TreeViewItemViewModel vm)
        {
            if (vm is StyleViewModel)
            {
                vm.IsChecked = ((StyleViewModel)vm).Style.Checked;
            }

            foreach (var item in vm.Children)
            {
                getStyleCheckedProperty(item);
            }

        }


        private void setAllStyleCheckedProperty()
        {
            foreach (var vm in CategoryViewModels)
            {
                setStyleCheckedProperty(vm);
            }
        }

        /// <summary>
        /// A node left undetermined is saved as unchecked: null becomes false, and true and false
        /// are copied unchanged.
        /// </summary>
        private void setStyleCheckedProperty(TreeViewItemViewModel vm)
        {
            if (vm is StyleViewModel)
            {
                if (vm.IsChecked.HasValue)
                    ((StyleViewModel)vm).Style.Checked = vm.IsChecked.Value;
                else
                    ((StyleViewModel)vm).Style.Checked = false;
            }

            foreach (var item in vm.Children)
            {
                setStyleCheckedProperty(item);
            }
        }

        #endregion

    }

    /// <summary>
    /// A category node. Name and Description are copied once at construction, so later changes to
    /// the Category do not show here.
    /// </summary>
    public class CategoryViewModel : TreeViewItemViewModel
    {

        private readonly PrivaNex.Civil3D.Styles.Data.Category _category;
        public string Name { get; set; }
        public string Description { get; set; }

        public CategoryViewModel(PrivaNex.Civil3D.Styles.Data.Category category)
            : this(null, category)
        { }

        protected CategoryViewModel(CategoryViewModel parent, PrivaNex.Civil3D.Styles.Data.Category category)
            : base(parent, true)
        {
            _category = category;
            Name = category.Name;
            Description = category.Description;

            LoadChildren();
        }

        /// <summary>
        /// A category with a non-null StyleCollection gets only style children, and its
        /// subcategories are ignored; otherwise it gets subcategory children. This is called from
        /// the constructor, so the whole subtree is built at once.
        /// </summary>
        protected override void LoadChildren()
        {
            if (_category.StyleCollection != null)
            {
                foreach(var style in _category.StyleCollection)
                {
                    Children.Add(
                        new StyleViewModel(this, style));
                }
            }
            else
            {
                foreach (var category in _category.Children)
                {
                    Children.Add(
                        new CategoryViewModel(this, category));
                }
            }
        }
    }


    /// <summary>
    /// A style node. Unlike CategoryViewModel's copied Name, Name here reads through to the Style
    /// on every access.
    /// </summary>
    public class StyleViewModel : TreeViewItemViewModel
    {
        public PrivaNex.Civil3D.Styles.Data.Style Style;
        public string Name
        {
            get
            {
                return Style.Name;
            }
        }

        /// <summary>
        /// Builds a root style node that has no parent.
        /// </summary>
        public StyleViewModel(PrivaNex.Civil3D.Styles.Data.Style style)
            : this(null, style)
        { }

        public StyleViewModel(TreeViewItemViewModel parent, PrivaNex.Civil3D.Styles.Data.Style style)
            : base(parent, true)
        {
            Style = style;

            LoadChildren();
        }

        /// <summary>
        /// Recurses through Style.Children, so nested styles become child nodes to any depth.
        /// </summary>
        protected override void LoadChildren()
        {
            foreach (var style in Style.Children)
            {
                Children.Add(
                    new StyleViewModel(this, style));
            }
        }
    }
}
