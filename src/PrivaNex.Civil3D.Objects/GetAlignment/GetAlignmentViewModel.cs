/*
 * Backs the alignment list window. It holds the candidate alignments and the current choice, and
 * raises change notification when the choice changes so the bound view can follow. The choice
 * starts at the first alignment, and PickAlignmentCommand can replace it with one picked in the
 * drawing.
 */
using PrivaNex.AutoCAD.Selection;
using PrivaNex.WPF;
using PrivaNex.WPF.ViewModel;


namespace PrivaNex.Civil3D.Objects.GetAlignment
{
    public class GetAlignmentViewModel : ViewModelBase
    {
        public Alignments Alignments { get; set; }

        private AlignmentBase _alignmentBase;
        public AlignmentBase AlignmentBase
        {
            get { return _alignmentBase; }
            set
            {
                if (value == _alignmentBase) return;
                _alignmentBase = value;
                OnPropertyChanged("AlignmentBase");
            }
        }

        #region RelayCommand

        /// <summary>
        /// Each read builds a new RelayCommand, and every one of them runs the same pick.
        /// </summary>
        public RelayCommand PickAlignmentCommand
        {
            get
            {
                return new RelayCommand(a =>
                {
                    pickAlignment();
                });
            }
        }
        #endregion

        #region Constructors

        public GetAlignmentViewModel(Alignments alignments)
        {
            Alignments = alignments;
            AlignmentBase = Alignments[0];
        }
        #endregion

        #region Helper Methods

        void pickAlignment()
        {
            var alignment = new AlignmentBase();
            // An IsNull alignment leaves the current choice untouched.
            if (!alignment.IsNull)
            {
                AlignmentBase = Alignments.Find(a => a.Name == alignment.Name);
            }
        }
        #endregion
    }
}
