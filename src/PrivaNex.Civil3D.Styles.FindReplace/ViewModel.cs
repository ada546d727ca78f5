/*
 * Drives a WPF find-and-replace window for Civil 3D style components. The user picks one of seven
 * AutoCAD property kinds, then a value to search for and a value to replace it with; matching
 * records are shown in a grid and rewritten. Choosing a property kind refills the value lists from
 * the drawing, or switches to picker buttons for color and lineweight, and clears the grid. Find
 * builds a record collection for each kind once and afterwards only refilters it, so every kind's
 * records stay cached for the life of the view model. Both replace commands pass the replace value
 * to that cached collection and then rebuild the grid from it, so a kind's collection must exist
 * from an earlier Find before a replace can change anything.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.ApplicationServices;
using PrivaNex.AutoCAD;
using PrivaNex.AutoCAD.Objects;
using PrivaNex.Civil3D.Styles.FindReplace.Records;
using PrivaNex.WPF;
using PrivaNex.WPF.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Exception = System.Exception;

namespace PrivaNex.Civil3D.Styles.FindReplace
{
    /// <summary>
    /// Exposes bindable state and commands for the find-and-replace window. Changing
    /// AutoCADProperty resets the value lists and the grid. The find and replace commands then act
    /// on whichever kind AutoCADProperty currently names, matched by its exact display string.
    /// </summary>
    public class ViewModel : ViewModelBase
    {
        #region Private Properties

        /// <summary>
        /// Drawing object lists that only populateComboBoxes uses to fill the value lists. Each is
        /// built from the drawing the first time its kind is chosen and is reused on later
        /// switches, so objects added to the drawing afterwards do not appear until a new view
        /// model is made.
        /// </summary>
        private PrivaNex.AutoCAD.Objects.Layers _layers;
        private PrivaNex.AutoCAD.Objects.TextStyles _textStyles;
        private PrivaNex.AutoCAD.Objects.Blocks _blocks;
        private PrivaNex.AutoCAD.Objects.Linetypes _linetypes;
        private PrivaNex.AutoCAD.Objects.PlotStyles _plotStyles;
        private readonly Document _acadDocument;
        private readonly CivilDocument _civilDocument;
        /// <summary>
        /// Record collections for each kind, created on the first Find for that kind and kept
        /// afterwards. Later Finds call Filter or RemoveFilter on them instead of rebuilding them.
        /// Both replace methods only act when the matching field is non-null.
        /// </summary>
        private Records.Layers _layerRecords;
        private Records.TextStyles _textStyleRecords;
        private PrivaNex.Civil3D.Styles.FindReplace.Records.Blocks _blockRecords;
        private Records.Colors _colorRecords;
        private Records.Linetypes _linetypeRecords;
        private Records.Lineweights _lineweightRecords;
        private Records.PlotStyles _plotStyleRecords;

        /// <summary>
        /// Backing list for the grid. It is null after a property switch, which replaceAll treats
        /// as "nothing found yet".
        /// </summary>
        private List<Records.Property> _propertyRecords;
        /// <summary>
        /// Backing list for the rows the user selected in the grid. It starts empty in the
        /// constructor so replaceSelected can read Count without a null check.
        /// </summary>
        private List<Records.Property> _selectedPropertyRecords;

        /// <summary>
        /// Holds one of the seven strings added in the constructor; every switch in this class
        /// compares against those exact strings.
        /// </summary>
        private string _autoCADProperty;
        private string _selectedSearchItem;
        private string _selectedReplaceItem;

        private ObservableCollection<string> _autoCADProperties;
        private ObservableCollection<string> _searchItems;
        private ObservableCollection<string> _replaceItems;

        /// <summary>
        /// These six visibilities come in three pairs (search and replace). For list-backed kinds
        /// the combo boxes are visible. For color and lineweight the combo boxes collapse, and a
        /// read-only value plus a picker command are shown instead.
        /// </summary>
        private Visibility _selectedSearchItemVisibility;
        private Visibility _selectSearchCommandVisibility;
        private Visibility _searchItemsVisibility;
        private Visibility _selectedReplaceItemVisibility;
        private Visibility _selectReplaceCommandVisibility;
        private Visibility _replaceItemsVisibility;

        #endregion Private Properties

        #region Public Properties

        public List<Records.Property> PropertyRecords // Records Datagrid
        {
            get { return _propertyRecords; }
            set { _propertyRecords = value; OnPropertyChanged(nameof(PropertyRecords)); }
        }
        public List<Records.Property> SelectedPropertyRecords // Selected Records Datagrid
        {
            get { return _selectedPropertyRecords; }
            set { _selectedPropertyRecords = value; OnPropertyChanged(nameof(SelectedPropertyRecords)); }
        }
        public string AutoCADProperty // Autocad Property Combo Box
        {
            get { return _autoCADProperty; }
            // The setter always calls populateComboBoxes after notifying, even when the same kind
            // is chosen again. Reselecting a kind therefore also resets both selections and
            // empties the grid.
            set { _autoCADProperty = value; OnPropertyChanged(nameof(AutoCADProperty)); populateComboBoxes(); }
        }
        public string SelectedSearchItem // Selected Autocad Property Value Combo Box
        {
            get { return _selectedSearchItem; }
            // For Color and Lineweight this text is either "*" or a string produced by the picker
            // methods. find parses it back through Records.Colors.GetColor or
            // Records.Lineweights.GetLineWeight.
            set { _selectedSearchItem = value; OnPropertyChanged(nameof(SelectedSearchItem)); }
        }
        public string SelectedReplaceItem // Selected Autocad Property Value Combo Box
        {
            get { return _selectedReplaceItem; }
            // Stays null for Color and Lineweight until the replace picker sets it. Both replace
            // methods return early while it is blank.
            set { _selectedReplaceItem = value; OnPropertyChanged(nameof(SelectedReplaceItem)); }
        }

        public ObservableCollection<string> AutoCADProperties // Autocad Property Combo Box
        {
            get { return _autoCADProperties; }
            set { _autoCADProperties = value; OnPropertyChanged(nameof(AutoCADProperties)); }
        }
        public ObservableCollection<string> SearchItems // Autocad Property Value Combo Box
        {
            get{ return _searchItems; }
            set{ _searchItems = value; OnPropertyChanged(nameof(SearchItems)); }
        }
        public ObservableCollection<string> ReplaceItems // Autocad Property Value Combo Box
        {
            get { return _replaceItems; }
            set { _replaceItems = value; OnPropertyChanged(nameof(ReplaceItems)); }
        }

        public Visibility SelectedSearchItemVisibility 
        { 
            get => _selectedSearchItemVisibility;  
            set { _selectedSearchItemVisibility = value; OnPropertyChanged(nameof(SelectedSearchItemVisibility)); }
        }
        public Visibility SelectSearchCommandVisibility 
        { 
            get => _selectSearchCommandVisibility;  
            set { _selectSearchCommandVisibility = value; OnPropertyChanged(nameof(SelectSearchCommandVisibility)); }
        }
        public Visibility SearchItemsVisibility 
        { 
            get => _searchItemsVisibility;  
            set { _searchItemsVisibility = value; OnPropertyChanged(nameof(SearchItemsVisibility)); }
        }
        public Visibility SelectedReplaceItemVisibility 
        { 
            get => _selectedReplaceItemVisibility;  
            set { _selectedReplaceItemVisibility = value; OnPropertyChanged(nameof(SelectedReplaceItemVisibility)); }
        }
        public Visibility SelectReplaceCommandVisibility 
        { 
            get => _selectReplaceCommandVisibility;  
            set { _selectReplaceCommandVisibility = value; OnPropertyChanged(nameof(SelectReplaceCommandVisibility)); }
        }
        public Visibility ReplaceItemsVisibility 
        { 
            get => _replaceItemsVisibility;  
            set { _replaceItemsVisibility = value; OnPropertyChanged(nameof(ReplaceItemsVisibility)); }
        }

        #endregion Public Properties
        
        #region Public Relaycommands

        /// <summary>
        /// Each read of a command property creates a new RelayCommand; the command parameter is
        /// ignored and only the current view-model state is used.
        /// </summary>
        public RelayCommand SelectSearchPropertyCommand
        {
            get { return new RelayCommand((h) => { selectSearchProperty(); }); }
        }
        public RelayCommand SelectReplacePropertyCommand
        {
            get { return new RelayCommand((h) => { selectReplaceProperty(); }); }
        }
        
        public RelayCommand FindCommand
        {
            get { return new RelayCommand((h) => { find(); }); }
        }

        public RelayCommand ReplaceSelectedCommand
        {
            get { return new RelayCommand((h) => { replaceSelected(); }); }
        }

        public RelayCommand ReplaceAllCommand
        {
            get { return new RelayCommand((h) => { replaceAll(); }); }
        }
        
        /// <summary>
        /// Runs find first and calls replaceAll only when find reports success. A blank search
        /// value, an invalid color or lineweight, or a CTB drawing for Plot Style stops the
        /// sequence before any confirmation prompt.
        /// </summary>
        public RelayCommand FindReplaceCommand
        {
            get { return new RelayCommand((h) => { findReplaceAll(); }); }
        }
        #endregion Public Relaycommands
        
        /// <summary>
        /// Stores the two documents for later record building and fills the property list in the
        /// order the combo box shows it. No kind is selected yet, so the value lists start empty
        /// and the grid stays null until the user chooses a kind.
        /// </summary>
        public ViewModel(Document acadDocument, CivilDocument civilDocument)
        {
            _acadDocument = acadDocument;
            _civilDocument = civilDocument;
            // Created before any selection so that replaceSelected can read Count without guarding
            // against null.
            SelectedPropertyRecords = new List<Records.Property>();
            AutoCADProperties = new ObservableCollection<string>();
            AutoCADProperties.Add("Layer");
            AutoCADProperties.Add("Text Style");
            AutoCADProperties.Add("Block");
            AutoCADProperties.Add("Color");
            AutoCADProperties.Add("Linetype");
            AutoCADProperties.Add("Lineweight");
            AutoCADProperties.Add("Plot Style");
            // Both value lists must exist before AutoCADProperty is first set, because
            // populateComboBoxes clears them rather than replacing them.
            SearchItems = new ObservableCollection<string>();
            ReplaceItems = new ObservableCollection<string>();
        }//---------------------------------------------------------------
        /// <summary>
        /// Resets both value lists, both selections and the six visibilities, then refills them for
        /// the chosen kind. Name-based kinds get every name from the drawing in both lists. Color
        /// and lineweight get picker mode with "*" as the search value. Plot Style gets names only
        /// in STB mode. The grid is cleared last in every branch.
        /// </summary>
        private void populateComboBoxes()
        {
            // The lists are cleared in place rather than replaced, so the bound
            // ObservableCollection instances stay the same and the combo boxes update through
            // collection-change events.
            SearchItems.Clear();
            SelectedSearchItem = null;
            ReplaceItems.Clear();
            SelectedReplaceItem = null;

            // Defaults to list mode; only the Color and Lineweight branches below switch to picker
            // mode.
            SearchItemsVisibility = Visibility.Visible;
            ReplaceItemsVisibility = Visibility.Visible;
            
            SelectedSearchItemVisibility = Visibility.Collapsed;
            SelectReplaceCommandVisibility = Visibility.Collapsed;            
            SelectedReplaceItemVisibility = Visibility.Collapsed;            
            SelectSearchCommandVisibility = Visibility.Collapsed;

            if (AutoCADProperty == "Layer")
            {
                _layers ??= new PrivaNex.AutoCAD.Objects.Layers(_acadDocument);
                // Search and replace lists receive the same names in the same order, so either
                // list can offer any layer as a source or a target.
                foreach (Layer layer in _layers)
                    {
                        SearchItems.Add(layer.Name);
                        ReplaceItems.Add(layer.Name);
                    }
                // Selecting index 0 needs the enumeration to have yielded at least one name. It
                // also makes search and replace start out equal, which the replace methods reject
                // until the user changes one of them.
                SelectedSearchItem = SearchItems[0];
                SelectedReplaceItem = ReplaceItems[0];
            }
            else if (AutoCADProperty == "Text Style")
            {
                _textStyles ??= new PrivaNex.AutoCAD.Objects.TextStyles(_acadDocument);
                foreach (TextStyle textStyle in _textStyles)
                    {
                        SearchItems.Add(textStyle.Name);
                        ReplaceItems.Add(textStyle.Name);
                    }
                SelectedSearchItem = SearchItems[0];
                SelectedReplaceItem = ReplaceItems[0];
            }
            else if (AutoCADProperty == "Block")
            {
                _blocks ??= new PrivaNex.AutoCAD.Objects.Blocks(_acadDocument);
                foreach (var block in _blocks)
                {
                    SearchItems.Add(block.Name);
                    ReplaceItems.Add(block.Name);
                }
                SelectedSearchItem = SearchItems[0];
                SelectedReplaceItem = ReplaceItems[0];
            }
            else if (AutoCADProperty == "Color")
            {
                SearchItemsVisibility = Visibility.Collapsed;
                ReplaceItemsVisibility = Visibility.Collapsed;
                
                SelectedSearchItemVisibility = Visibility.Visible;
                SelectReplaceCommandVisibility = Visibility.Visible;
                SelectedReplaceItemVisibility = Visibility.Visible;
                SelectSearchCommandVisibility = Visibility.Visible;
                
                // "*" means "all colors". find turns it into RemoveFilter instead of parsing it,
                // and skips validation. The replace value stays null until the replace picker sets
                // it.
                SelectedSearchItem = "*";
            }
            else if (AutoCADProperty == "Linetype")
            {
                _linetypes ??= new PrivaNex.AutoCAD.Objects.Linetypes(_acadDocument);
                foreach (Linetype linetype in _linetypes)
                {
                    SearchItems.Add(linetype.Name);
                    ReplaceItems.Add(linetype.Name);
                }
                SelectedSearchItem = SearchItems[0];                
                SelectedReplaceItem = ReplaceItems[0];                
            }
            else if (AutoCADProperty == "Lineweight")
            {
                SearchItemsVisibility = Visibility.Collapsed;
                ReplaceItemsVisibility = Visibility.Collapsed;
                
                SelectedSearchItemVisibility = Visibility.Visible;
                SelectReplaceCommandVisibility = Visibility.Visible;
                SelectedReplaceItemVisibility = Visibility.Visible;
                SelectSearchCommandVisibility = Visibility.Visible;
                
                // "*" here also means "no filter"; find calls RemoveFilter on the lineweight
                // records for this value.
                SelectedSearchItem = "*";
            }
            else
            {
                // Plot Style
                if (!_acadDocument.Database.PlotStyleMode)
                {
                    _plotStyles ??= new PrivaNex.AutoCAD.Objects.PlotStyles(_acadDocument);
                    // ByLayer and ByBlock are added before the drawing's named styles, so index 0
                    // is always ByLayer in both lists.
                    SearchItems.Add("ByLayer");
                    SearchItems.Add("ByBlock");
                    ReplaceItems.Add("ByLayer");
                    ReplaceItems.Add("ByBlock");
                    foreach (var plotStyle in _plotStyles)
                    {
                        SearchItems.Add(plotStyle);
                        ReplaceItems.Add(plotStyle);
                    } 
                    SelectedSearchItem = SearchItems[0];                
                    SelectedReplaceItem = ReplaceItems[0];
                }
                else
                {
                    MessageBox.Show("Current Drawing is CTB. Plot Styles cannot be changed.", "STB Drawing Only",
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            
            // Clearing the grid here means replaceAll shows "No records found." until Find runs
            // again for the new kind.
            PropertyRecords = null;
        }//---------------------------------------------------------------
        /// <summary>
        /// Only Color and Lineweight have a search picker; for any other kind this method does
        /// nothing. A cancelled or failed pick leaves the previous search value in place.
        /// </summary>
        private void selectSearchProperty()
        {
            switch (AutoCADProperty)
            {
                case "Color":
                    // The type pattern also rejects a null result, so SelectedSearchItem changes
                    // only when a Color actually comes back.
                    if (PrivaNex.Civil3D.Styles.FindReplace.Records.Colors.GetColor() is Color color)
                    {
                        // A color from a color book is written as "BookName:ColorName". An ACI
                        // color is written as its index alone, so red index 1 becomes "1". Any
                        // other color uses its display name. find and the replace methods read
                        // this text back through Records.Colors.GetColor.
                        if (!string.IsNullOrWhiteSpace(color.BookName))
                            SelectedSearchItem = $"{color.BookName}:{color.ColorNameForDisplay}";
                        else
                        {
                            if (color.ColorMethod == ColorMethod.ByAci)
                                SelectedSearchItem = color.ColorIndex.ToString();
                            else
                            {
                                SelectedSearchItem = color.ColorNameForDisplay;
                            }
                        }
                    }
                    break;
                case "Lineweight":
                    // The value is assigned only when the picker returns true, and it is stored as
                    // the LineWeight enum's ToString text.
                    if (PrivaNex.Civil3D.Styles.FindReplace.Records.Lineweights.GetLineWeight(
                            out LineWeight lineweight))
                        SelectedSearchItem = lineweight.ToString();
                    break;
            }
        }//---------------------------------------------------------------
        /// <summary>
        /// Mirrors selectSearchProperty but writes SelectedReplaceItem, using the same text formats
        /// so that both values parse the same way.
        /// </summary>
        private void selectReplaceProperty()
        {
            switch (AutoCADProperty)
            {
                case "Color":
                    if (PrivaNex.Civil3D.Styles.FindReplace.Records.Colors.GetColor() is Color color)
                    {
                        if (!string.IsNullOrWhiteSpace(color.BookName))
                            SelectedReplaceItem = $"{color.BookName}:{color.ColorNameForDisplay}";
                        else
                        {
                            if (color.ColorMethod == ColorMethod.ByAci)
                                SelectedReplaceItem = color.ColorIndex.ToString();
                            else
                            {
                                SelectedReplaceItem = color.ColorNameForDisplay;
                            }
                        }
                    }
                    break;
                case "Lineweight":
                    if (PrivaNex.Civil3D.Styles.FindReplace.Records.Lineweights.GetLineWeight(
                            out LineWeight lineweight))
                        SelectedReplaceItem = lineweight.ToString();
                    break;
            }
        }//---------------------------------------------------------------
        /// <summary>
        /// Builds or refilters the cached record collection for the current kind and copies it into
        /// the grid. Returns false when the search value is blank or invalid, or when Plot Style is
        /// chosen in a CTB drawing. Returns true otherwise, including when no kind matches.
        /// findReplaceAll relies on this result.
        /// </summary>
        private bool find()
        {
            if (string.IsNullOrWhiteSpace(SelectedSearchItem))
                return false;

            switch (AutoCADProperty)
            {
                case "Layer":
                    // The first Find for a kind builds the collection already filtered by the
                    // search value. Later Finds only call Filter on it, so the records reflect the
                    // drawing as it was when the collection was first built.
                    if (_layerRecords == null)
                    {
                        // Building layer records is done while holding a lock on the active
                        // document.
                        using (Application.DocumentManager.MdiActiveDocument.LockDocument())
                        {
                            _layerRecords = new Records.Layers(_acadDocument, _civilDocument, SelectedSearchItem);
                        }
                    }
                    else
                    {
                        _layerRecords.Filter(SelectedSearchItem);
                    }

                    // A new list is built from the filtered collection each time, so the grid
                    // receives a fresh snapshot and the setter raises change notification.
                    PropertyRecords = new List<Records.Property>(_layerRecords);
                    break;
                case "Text Style":
                    if (_textStyleRecords == null)
                    {
                        _textStyleRecords = new Records.TextStyles(_acadDocument, _civilDocument, SelectedSearchItem);
                    }
                    else
                    {
                        _textStyleRecords.Filter(SelectedSearchItem);
                    }

                    PropertyRecords = new List<Records.Property>(_textStyleRecords);
                    break;
                case "Block":
                    if (_blockRecords == null)
                    {
                        _blockRecords =
                            new PrivaNex.Civil3D.Styles.FindReplace.Records.Blocks(_acadDocument, _civilDocument,
                                SelectedSearchItem);
                    }
                    else
                    {
                        _blockRecords.Filter(SelectedSearchItem);
                    }

                    PropertyRecords = new List<Records.Property>(_blockRecords);
                    break;
                case "Color":
                    // A specific color is checked before the collection is built, so an
                    // unparseable value shows an error and leaves both the cache and the grid
                    // unchanged.
                    if (SelectedSearchItem != "*")
                        if (!isValidColor(SelectedSearchItem))
                            return false;
                    
                    // Color records are built without a search value; filtering is always applied
                    // afterwards, so "*" and a specific color share the same cached collection.
                    if (_colorRecords == null)
                    {
                        using (Application.DocumentManager.MdiActiveDocument.LockDocument())
                        {
                            _colorRecords =
                                new Records.Colors(_acadDocument, _civilDocument);
                        }
                    }

                    // "*" clears any earlier filter so that every color record is listed; any
                    // other value is parsed to a Color and used as the filter.
                    if (SelectedSearchItem == "*")
                        _colorRecords.RemoveFilter();
                    else
                        _colorRecords.Filter(PrivaNex.Civil3D.Styles.FindReplace.Records.Colors.GetColor(SelectedSearchItem));
                    
                    PropertyRecords = new List<Records.Property>(_colorRecords);
                    break;
                case "Linetype":
                    if (_linetypeRecords == null)
                    {
                        // This lock is taken through Active.Document, while the other kinds lock
                        // through the DocumentManager's active document.
                        using (Active.Document.LockDocument())
                        {
                            _linetypeRecords = new Records.Linetypes(_acadDocument, _civilDocument, SelectedSearchItem);
                        }
                    }
                    else
                    {
                        _linetypeRecords.Filter(SelectedSearchItem);
                    }

                    PropertyRecords = new List<Records.Property>(_linetypeRecords);
                    break;
                case "Lineweight":
                    // Follows the same pattern as Color: validate unless "*", build once without a
                    // search value, then either remove the filter or filter by the parsed
                    // LineWeight.
                    if (SelectedSearchItem != "*")
                        if (!isValidLineweight(SelectedSearchItem))
                            return false;    
                    
                    if (_lineweightRecords == null)
                    {
                        using (Application.DocumentManager.MdiActiveDocument.LockDocument())
                        {
                            _lineweightRecords =
                                new Records.Lineweights(_acadDocument, _civilDocument);
                        }
                    }

                    if (SelectedSearchItem == "*")
                    {
                        _lineweightRecords.RemoveFilter();
                    }
                    else
                    {
                        _lineweightRecords.Filter(PrivaNex.Civil3D.Styles.FindReplace.Records.Lineweights.GetLineWeight(SelectedSearchItem));
                    }
                    
                    PropertyRecords = new List<Records.Property>(_lineweightRecords);
                    break;
                case "Plot Style":
                    // This rechecks the mode at Find time, because the lists filled earlier stay
                    // empty in CTB mode and there is nothing valid to search for.
                    if (_acadDocument.Database.PlotStyleMode)
                    {
                        return false;
                    }
                    if (_plotStyleRecords == null)
                    {
                        using (Application.DocumentManager.MdiActiveDocument.LockDocument())
                        {
                            _plotStyleRecords = new Records.PlotStyles(_acadDocument, _civilDocument, SelectedSearchItem);
                        }
                    }
                    else
                    {
                        _plotStyleRecords.Filter(SelectedSearchItem);
                    }

                    PropertyRecords = new List<Records.Property>(_plotStyleRecords);
                    break;
            }
            
            return true;
        }//---------------------------------------------------------------
        /// <summary>
        /// Replaces the value on the grid rows the user selected, after checking the inputs and
        /// asking for confirmation. The checks run in order: search equal to replace, blank replace
        /// value, empty selection, then a Yes/No prompt. When search and replace are both null, the
        /// same-values warning appears first.
        /// </summary>
        private void replaceSelected()
        {
            if( SelectedSearchItem == SelectedReplaceItem)
            {
                MessageBox.Show("Search and replace values are the same.", "Same Values.",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            if (string.IsNullOrWhiteSpace(SelectedReplaceItem))
                return;
            if (SelectedPropertyRecords.Count == 0)
            {
                MessageBox.Show("No records are selected.", "Select Records.",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // The count in the prompt is the number of selected rows, not the number of rows
            // found.
            string message = $"Are you sure you want to replace {SelectedPropertyRecords.Count} style components?";
            MessageBoxResult result = MessageBox.Show(
                message,
                "Proceed with Replace",
                MessageBoxButton.YesNo,
                MessageBoxImage.Question);

            if (result != MessageBoxResult.Yes)
                return;

            switch (AutoCADProperty)
            {
                case "Layer":
                    if (_layerRecords != null)
                    {
                        // The selected rows are passed along with the replace name; the grid is
                        // then rebuilt from the whole cached collection, so it shows the updated
                        // values.
                        _layerRecords.Replace(SelectedPropertyRecords, SelectedReplaceItem);
                        PropertyRecords = new List<Records.Property>(_layerRecords);
                    }
                    return;
                case "Text Style":
                    if (_textStyleRecords != null)
                    {
                        _textStyleRecords.Replace(SelectedPropertyRecords, SelectedReplaceItem);
                        PropertyRecords = new List<Records.Property>(_textStyleRecords);
                    }
                    return;
                case "Block":
                    if (_blockRecords != null)
                    {
                        _blockRecords.Replace(SelectedPropertyRecords, SelectedReplaceItem);
                        PropertyRecords = new List<Records.Property>(_blockRecords);
                    }
                    return;
                case "Color":
                    // Color and Lineweight validate the replace text only after the user has
                    // confirmed, so an invalid value shows an error after the prompt and changes
                    // nothing.
                    if (!isValidColor(SelectedReplaceItem))
                        return;
                    
                    if (_colorRecords != null)
                    {
                        _colorRecords.Replace(SelectedPropertyRecords, PrivaNex.Civil3D.Styles.FindReplace.Records.Colors.GetColor(SelectedReplaceItem));
                        PropertyRecords = new List<Records.Property>(_colorRecords);
                    }
                    return;
                case "Linetype":
                    if (_linetypeRecords != null)
                    {
                        _linetypeRecords.Replace(SelectedPropertyRecords, SelectedReplaceItem);
                        PropertyRecords = new List<Records.Property>(_linetypeRecords);
                    }
                    return;
                case "Lineweight":
                    if (!isValidLineweight(SelectedReplaceItem))
                        return;    
                    
                    if (_lineweightRecords != null)
                    {
                        _lineweightRecords.Replace(SelectedPropertyRecords, PrivaNex.Civil3D.Styles.FindReplace.Records.Lineweights.GetLineWeight(SelectedReplaceItem));
                        PropertyRecords = new List<Records.Property>(_lineweightRecords);
                    }
                    return;
                case "Plot Style":
                    // This repeats the CTB check so a replace never reaches the plot style records
                    // in color-dependent mode.
                    if (_acadDocument.Database.PlotStyleMode)
                    {
                        return;
                    }
                    if (_plotStyleRecords != null)
                    {
                        _plotStyleRecords.Replace(SelectedPropertyRecords, SelectedReplaceItem);
                        PropertyRecords = new List<Records.Property>(_plotStyleRecords);
                    }
                    return;
                default:
                    return;
            }
        }//---------------------------------------------------------------
        /// <summary>
        /// Replaces the value on every record the last Find put in the grid. It uses the same order
        /// of checks as replaceSelected, but tests PropertyRecords instead of the selection. A null
        /// grid warns that nothing was found; an empty grid returns silently.
        /// </summary>
        private void replaceAll()
        {
            if( SelectedSearchItem == SelectedReplaceItem)
            {
                MessageBox.Show("Search and replace values are the same.", "Same Values.",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            if (string.IsNullOrWhiteSpace(SelectedReplaceItem))
                return;
            if (PropertyRecords == null)
            {
                MessageBox.Show("No records found.", "Find Records",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            if (PropertyRecords == null)
                return;
            if (PropertyRecords.Count == 0)
                return;
            
            // The count shown is the number of grid rows; the cached collection's single-argument
            // Replace is then called with only the new value.
            string message = $"Are you sure you want to replace {PropertyRecords.Count} style components?";
            MessageBoxResult result = MessageBox.Show(
                message,
                "Proceed with Replace",
                MessageBoxButton.YesNo,
                MessageBoxImage.Question);

            if (result != MessageBoxResult.Yes)
                return;
            
            switch (AutoCADProperty)
            {
                case "Layer":
                    if (_layerRecords != null)
                    {
                        _layerRecords.Replace(SelectedReplaceItem);
                        PropertyRecords = new List<Records.Property>(_layerRecords);
                    }
                    return;
                case "Text Style":
                    if (_textStyleRecords != null)
                    {
                        _textStyleRecords.Replace(SelectedReplaceItem);
                        PropertyRecords = new List<Records.Property>(_textStyleRecords);
                    }
                    return;
                case "Block":
                    if (_blockRecords != null)
                    {
                        _blockRecords.Replace(SelectedReplaceItem);
                        PropertyRecords = new List<Records.Property>(_blockRecords);
                    }
                    return;
                case "Color":
                    if (!isValidColor(SelectedReplaceItem))
                        return;
                    
                    if (_colorRecords != null)
                    {
                        // The replace text is parsed into a Color only after isValidColor has
                        // already parsed it once successfully.
                        _colorRecords.Replace(PrivaNex.Civil3D.Styles.FindReplace.Records.Colors.GetColor(SelectedReplaceItem));
                        PropertyRecords = new List<Records.Property>(_colorRecords);
                    }
                    return;
                case "Linetype":
                    if (_linetypeRecords != null)
                    {
                        _linetypeRecords.Replace(SelectedReplaceItem);
                        PropertyRecords = new List<Records.Property>(_linetypeRecords);
                    }
                    return;
                case "Lineweight":
                    if (!isValidLineweight(SelectedReplaceItem))
                        return;    
                    
                    if (_lineweightRecords != null)
                    {
                        _lineweightRecords.Replace(PrivaNex.Civil3D.Styles.FindReplace.Records.Lineweights.GetLineWeight(SelectedReplaceItem));
                        PropertyRecords = new List<Records.Property>(_lineweightRecords);
                    }
                    return;
                case "Plot Style":
                    if (_acadDocument.Database.PlotStyleMode)
                    {
                        return;
                    }
                    if (_plotStyleRecords != null)
                    {
                        _plotStyleRecords.Replace(SelectedReplaceItem);
                        PropertyRecords = new List<Records.Property>(_plotStyleRecords);
                    }
                    return;
                default:
                    return;
            }
        }//---------------------------------------------------------------
        /// <summary>
        /// Used by FindReplaceCommand. Because find refilters the cache with the current search
        /// value first, Replace All acts on exactly the rows matching that value.
        /// </summary>
        private void findReplaceAll()
        {
            if (find())
                replaceAll();
        }//---------------------------------------------------------------

        #region Helper Methods
        /// <summary>
        /// Treats a string as valid when Records.Colors.GetColor parses it without throwing. Any
        /// exception becomes an error box and a false result. The parsed color is discarded, so
        /// callers parse the string again.
        /// </summary>
        private bool isValidColor(string name)
        {
            try
            {
                PrivaNex.Civil3D.Styles.FindReplace.Records.Colors.GetColor(name);
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show("Unable to get color.", "Invalid Color Value",
                    MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
        }//--------------------------------------------------
        /// <summary>
        /// Works like isValidColor, but for lineweight text through
        /// Records.Lineweights.GetLineWeight. Any exception during parsing shows an error box and
        /// yields false.
        /// </summary>
        private bool isValidLineweight(string name)
        {
            try
            {
                Records.Lineweights.GetLineWeight(name);
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show("Unable to get lineweight.", "Invalid Lineweight Value",
                    MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
        }//--------------------------------------------------
        #endregion Helper Methods
    }
}
