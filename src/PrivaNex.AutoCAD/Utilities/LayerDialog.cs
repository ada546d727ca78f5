/*
 * Shows a modal WPF window for picking a layer and exposes the chosen record. LayerDialog builds a
 * LayerDialogViewModel, which fills a Layers list for the document and preselects its first entry.
 * It binds the view model as the view's DataContext and waits for the window to close. On a true
 * dialog result it copies the selected layer's record; otherwise it sets LayerTableRecord to null.
 */
using Autodesk.AutoCAD.DatabaseServices;

using System.Windows;

namespace PrivaNex.AutoCAD.Utilities
{
    /// <summary>
    /// Launches a WPF form with a list of available layers
    /// </summary>
    public class LayerDialog
    {
        /// <summary>
        /// LayerTableRecord returned after selection on WPF form
        /// </summary>
        public LayerTableRecord LayerTableRecord { get; set; }

        /// <summary>
        /// LayerDialog constructor
        /// </summary>
        /// <param name="document">AutoCAD dcoument</param>
        public LayerDialog(Autodesk.AutoCAD.ApplicationServices.Document document)
        {
            LayerDialogView view = new LayerDialogView();
            LayerDialogViewModel viewmodel = new LayerDialogViewModel(document);

            view.DataContext = viewmodel;

            Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowModalWindow(view);

            // Only the view's OK button and double-click handlers set DialogResult to true.
            if (view.DialogResult.Value)
            {
                LayerTableRecord = viewmodel.Layer.LayerTableRecord;
            }
            else
            {
                LayerTableRecord = null;
            }
        }
    }

    internal class LayerDialogViewModel : PrivaNex.WPF.ViewModel.ViewModelBase
    {
        public PrivaNex.AutoCAD.Objects.Layers Layers { get; set; }
        private PrivaNex.AutoCAD.Objects.Layer _layer;
        public PrivaNex.AutoCAD.Objects.Layer Layer 
        { 
            get => _layer;
            set
            {
                if (value == _layer) return;

                _layer = value;
                OnPropertyChanged(nameof(Layer));
            }
        }

        public LayerDialogViewModel(Autodesk.AutoCAD.ApplicationServices.Document document)
        {
            Layers = new PrivaNex.AutoCAD.Objects.Layers(document);
            // Layers must contain at least one layer; an empty list makes this indexer throw
            // ArgumentOutOfRangeException.
            Layer = Layers[0];
        }

    }
}
