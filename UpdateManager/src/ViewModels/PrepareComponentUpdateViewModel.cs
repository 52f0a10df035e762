/*
 * Loaded takes the device's next board from the model, loads that board's preparation steps and
 * shows the first. If the model says no instruction is needed, Accept runs at once and the update
 * page follows. PreviousStep and NextStep move through the steps, and SkipInstruction informs the
 * model before accepting.
 */
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using UpdateManager.Models;
using UpdateManager.Services.Devices;

namespace UpdateManager.ViewModels
{
    /// <summary>
    /// Walks the user through the steps that prepare the next board, then starts its update;
    /// when no board is left the summary follows.
    /// </summary>
    public class PrepareComponentUpdateViewModel : DevicePreparationViewModelBase
    {
        private readonly PrepareComponentUpdateModel _model;
        /// <summary>
        /// Empty until a board is loaded, so before Loaded CurrentStep is null and IsLastStep is
        /// true.
        /// </summary>
        private ComponentProcessDescriptor[] _steps = new ComponentProcessDescriptor[0];
        private int _stepIndex;
        private bool _isBusy;

        public ComponentProcessDescriptor CurrentStep => _stepIndex < _steps.Length ? _steps[_stepIndex] : null;

        /// <summary>
        /// With 3 steps the last index is 2; with no steps it is already true, which disables
        /// NextStep.
        /// </summary>
        public bool IsLastStep => _stepIndex >= _steps.Length - 1;

        public bool IsBusy
        {
            get { return _isBusy; }
            private set
            {
                _isBusy = value;
                RaisePropertyChanged(nameof(IsBusy));
            }
        }

        public ICommand Loaded { get; private set; }
        public ICommand PreviousStep { get; private set; }
        public ICommand NextStep { get; private set; }
        public ICommand Accept { get; private set; }
        public ICommand SkipInstruction { get; private set; }
        public ICommand PreviousView { get; private set; }

        public PrepareComponentUpdateViewModel(PrepareComponentUpdateModel model)
        {
            _model = model;
            Loaded = new RelayCommand(async () =>
            {
                IsBusy = true;
                var board = _model.NextBoard(Device);
                if (board == null)
                {
                    MainViewModel.Navigate<SummaryComponentUpdateViewModel>();
                    return;
                }

                _steps = _model.Steps(board);
                // Each load starts again at the first step of the new board.
                ShowStep(0);
                var showInstruction = await _model.ShowInstruction();
                IsBusy = false;
                // With no instruction to show, the steps are bypassed and the update page opens
                // directly.
                if (!showInstruction)
                    Accept.Execute(null);
            });
            // ShowStep has no range check of its own; these can-execute conditions keep the index
            // between 0 and the last step.
            PreviousStep = new RelayCommand(() => ShowStep(_stepIndex - 1), () => _stepIndex > 0);
            NextStep = new RelayCommand(() => ShowStep(_stepIndex + 1), () => !IsLastStep);
            Accept = new RelayCommand(MainViewModel.Navigate<ProcessComponentUpdateViewModel>);
            SkipInstruction = new RelayCommand(async () =>
            {
                // The skip is awaited before Accept, so the model is done with it before the
                // update page opens.
                await _model.SkipInstruction();
                Accept.Execute(null);
            });
            PreviousView = new RelayCommand(MainViewModel.Navigate<FirmwareDetailViewModel>);
        }

        private void ShowStep(int index)
        {
            // Both notices are raised because CurrentStep and IsLastStep are derived from
            // _stepIndex.
            _stepIndex = index;
            RaisePropertyChanged(nameof(CurrentStep));
            RaisePropertyChanged(nameof(IsLastStep));
        }
    }
}
