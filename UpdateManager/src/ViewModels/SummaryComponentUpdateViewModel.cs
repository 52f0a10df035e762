/*
 * Drives the post-update summary page, which walks the user through guide documents for the
 * updated device. Loaded runs only when every board reports success and firmware is registered. It
 * scans the language's guides folder for files whose names start with the device name and builds
 * DocumentList in this order: final-steps document, then calibration document or video, then an
 * empty-string entry that marks the end. Previous and Next move CurrentDocument along the list.
 * When the next entry is the calibration one, Next raises the calibration prompt instead, and Yes
 * or No rearrange the list. Reassigning DocumentList to itself recomputes the IsPrevious and
 * IsFinish flags.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using System.Linq;
using System.Windows.Input;
using System.Collections.Generic;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Ioc;
using UpdateManager.Data;
using UpdateManager.Models;
using System.Windows;
using UpdateManager.Services.Repositories;
using System.IO;
using UpdateManager.Services.Devices;

namespace UpdateManager.ViewModels
{
    /// <summary>
    /// <para>This class contains properties that a View can data bind to.</para>
    /// </summary>
    public class SummaryComponentUpdateViewModel : ViewModelBase
    {
        private bool isPrevious;
        private bool _showBusyBox = true;
        private string _calibrationVideo;
        
        private string _lastStepDocument;
        /// <summary>
        /// The setter does more than store the list. When CurrentDocument is set, it recomputes
        /// isPrevious (the current entry is not the first) and IsFinish (the current entry is the
        /// empty end marker). While CurrentDocument is null both flags keep their old values. This
        /// is why the commands reassign the list to itself after changing it or the current entry.
        /// </summary>
        public List<string> DocumentList
        {
            get { return _documentList; }
            set
            {
                _documentList = value;
                if (CurrentDocument != null)
                    isPrevious = _documentList.IndexOf(CurrentDocument) != 0;
                if(CurrentDocument != null)
                    IsFinish = CurrentDocument == string.Empty;
                RaisePropertyChanged("IsPrevious");
            }
        }
        private bool _isFinish = true;
        private string _calibrationDocument;
        private string _currentDocument;

        /// <summary>
        /// CalibrationVideoOnYoutubePage depends on this value, so its notification is raised here
        /// as well.
        /// </summary>
        public string CurrentDocument 
        {
            get { return _currentDocument; }
            set
            {
                _currentDocument = value;
                RaisePropertyChanged("CalibrationVideoOnYoutubePage");
                RaisePropertyChanged("CurrentDocument");
            }
        }

        private readonly ISettingsRepository _settingsRepository;
        private List<string> _documentList = new List<string>();


        /// <summary>
        /// Backed by _showBusyBox, which starts out true. Loaded sets it to false before deciding
        /// whether the prompt is needed.
        /// </summary>
        public bool ShowCalibrationPrompt
        {
            get { return _showBusyBox; }
            set 
            {
                _showBusyBox = value;
                RaisePropertyChanged("ShowCalibrationPrompt");
            }
        }

        SummaryComponentUpdateModel model = new SummaryComponentUpdateModel();
        public bool CalibrationVideoOnYoutubePage
        {
            get
            {
                // True only when a calibration video text file was read and the page currently
                // shows that text as its document.
                return !string.IsNullOrEmpty(_calibrationVideo) && CurrentDocument == _calibrationVideo;
            }
        }

        public bool IsPrevious
        {
            get { return isPrevious; }
        }

        public bool IsFinish
        {
            get { return _isFinish; }
            set
            {
                _isFinish = value;
                RaisePropertyChanged("IsFinish");
                RaisePropertyChanged("IsNext");
            }
        }

        public bool IsNext
        {
            get { return !_isFinish; }
        }

        public bool IsFirmwareMissing
        {
            get
            {
                // True when no Firmware instance is registered in the SimpleIoc container.
                return !SimpleIoc.Default.IsRegistered<Firmware>();
            }
        }
        public ICommand Loaded { get; private set; }
        public ICommand Previous { get; private set; }
        public ICommand Next { get; private set; }
        public ICommand Finish { get; private set; }
        public ICommand Yes { get; private set; }
        public ICommand No { get; private set; }

        public bool UpdatesSucceeded
        {
            get 
            {
                // With no device registered this returns false. With a device whose Boards
                // sequence is empty, All returns true.
                if (SimpleIoc.Default.IsRegistered<IDevice<IDeviceComponent>>())
                {
                    return SimpleIoc.Default.GetInstance<IDevice<IDeviceComponent>>().Boards.All(x => x.UpdateResult == UpdateResultStatus.Success);
                }
                else
                    return false;
            }
        }

        public SummaryComponentUpdateViewModel(ISettingsRepository settingsRepository)
        {
            this._settingsRepository = settingsRepository;
            Loaded = new RelayCommand(() =>
            {
                // Failed updates end here with the prompt hidden and DocumentList left unbuilt.
                if (!UpdatesSucceeded)
                {
                    ShowCalibrationPrompt = false;
                    return;
                }

                ShowCalibrationPrompt = false;
                if (!IsFirmwareMissing)
                {
                    DocumentList = new List<string>();

                    // .Result waits synchronously for the setting. A language without a guides
                    // folder lists no guides.
                    var language = _settingsRepository.Get<string>("Language").Result;
                    var guidesFolder = "C:\\ProgramData\\priledex\\UpdateManager\\guides\\" + language;
                    var documents = Directory.Exists(guidesFolder) ? Directory.GetFiles(guidesFolder) : new string[0];
                    var searchTerm = SimpleIoc.Default.GetInstance<IDevice<IDeviceComponent>>().Name;
                    foreach (var document in documents)
                    {
                        // Only the file name, the part after the last backslash, is compared with
                        // the device name. The suffix then decides the role: calibration PDF,
                        // final-steps PDF, or a text file whose whole content is kept as the video
                        // reference. If several files match one suffix, the last one enumerated
                        // wins.
                        if (document.Split('\\').Last().StartsWith(searchTerm))
                        {
                            if (document.EndsWith("_Calibration.pdf"))
                            {
                                _calibrationDocument = document;
                            }
                            else if (document.EndsWith("_Final_Steps_After_Update.pdf"))
                            {
                                _lastStepDocument = document;
                            }
                            else if (document.EndsWith("_Calibration_Video.txt"))
                            {
                                using (StreamReader sr = new StreamReader(document))
                                { 
                                    _calibrationVideo = sr.ReadToEnd();
                                }
                            }
                        }
                    }

                    // Example with both PDFs present: the list becomes [final, calibration, ""]
                    // and CurrentDocument is final. The prompt stays hidden, IsFinish becomes
                    // false, and the next Next raises the prompt. Without a final-steps file,
                    // CurrentDocument stays null and the prompt is shown at once, because no
                    // final-steps document is in front of the calibration entry.
                    if (!string.IsNullOrEmpty(_lastStepDocument))
                    {
                        DocumentList.Add(_lastStepDocument);
                        DocumentList = DocumentList;
                        CurrentDocument = _lastStepDocument;
                    }
                    
                    if (!string.IsNullOrEmpty(_calibrationDocument) || !string.IsNullOrEmpty(_calibrationVideo))
                    {
                        if (!string.IsNullOrEmpty(_calibrationDocument))
                        {
                            DocumentList.Add(_calibrationDocument);
                        }
                        else
                        {
                            DocumentList.Add(_calibrationVideo);
                        }

                        ShowCalibrationPrompt = string.IsNullOrEmpty(_lastStepDocument);
                        IsFinish = false;
                    }
                    // The empty string is the end marker. Reaching it makes IsFinish true through
                    // the DocumentList setter. With a final-steps file only, the list is [final,
                    // ""] and Next leads to the finish state.
                    DocumentList.Add(string.Empty);
                    DocumentList = DocumentList;
                }
            });
            Previous = new RelayCommand(() =>
            {
                // IndexOf returns -1 for a null or absent CurrentDocument, which fails the index >
                // 0 test, so the current entry stays the same.
                var index = DocumentList.IndexOf(CurrentDocument);
                if (index > 0)
                {
                    var previous = DocumentList[index - 1];
                    CurrentDocument = previous;
                }
                DocumentList = DocumentList;
            });
            Next = new RelayCommand(() =>
            {
                var index = DocumentList.IndexOf(CurrentDocument);
                // From a null CurrentDocument the index is -1, so the first entry is examined.
                // When the next entry is the calibration document or video, the prompt opens and
                // CurrentDocument stays where it is. At the last entry nothing moves.
                if (index < DocumentList.Count)
                {
                    if (index != DocumentList.Count - 1)
                    {
                        var next = DocumentList[index + 1];
                        if ((next == _calibrationDocument && !string.IsNullOrEmpty(_calibrationDocument)) || (next == _calibrationVideo && !string.IsNullOrEmpty(_calibrationVideo)))
                        {
                            ShowCalibrationPrompt = true;
                        }
                        else
                        {
                            CurrentDocument = next;
                        }
                    }
                }
                DocumentList = DocumentList;
            });
            Finish = new RelayCommand(() =>
            {
                CurrentDocument = null;
                // The field is written directly, so no ShowCalibrationPrompt notification is
                // raised. The cached file paths are cleared so the next Loaded rebuilds them from
                // the folder.
                _showBusyBox = false;
                _calibrationVideo = null;
                _calibrationDocument = null;
                _lastStepDocument = null;

                MainViewModel mainViewModel = ServiceLocator.Current.GetInstance<MainViewModel>();
                mainViewModel.CurrentViewModel = ServiceLocator.Current.GetInstance<HomeViewModel>();
            });
            // Drops the calibration entry (removing an absent value does nothing) and then runs
            // Next. Example: [final, calibration, ""] on final becomes [final, ""], and Next moves
            // to "", which sets IsFinish.
            Yes = new RelayCommand(() =>
            {
                ShowCalibrationPrompt = false;
                DocumentList.Remove(_calibrationDocument);
                DocumentList.Remove(_calibrationVideo);
                DocumentList = DocumentList;
                Next.Execute(null);
            });
            // Takes the end marker and the calibration entries out, then appends the chosen
            // calibration entry and the end marker again. The list ends as [final?, calibration,
            // ""] with the calibration entry current. The video is chosen only when a video text
            // was read and the model's URL check reports it online; otherwise the calibration
            // document is used.
            No = new RelayCommand(async () =>
            {
                ShowCalibrationPrompt = false;
                DocumentList.Remove(string.Empty);
                DocumentList.Remove(_calibrationDocument);
                DocumentList.Remove(_calibrationVideo);
                if (!string.IsNullOrEmpty(_calibrationVideo))
                {
                    var isOnline = await model.CheckUrlInternetConnection(_calibrationVideo);
                    if (isOnline)
                    {
                        CurrentDocument = _calibrationVideo;
                        DocumentList.Add(_calibrationVideo);
                    }
                    else
                    {
                        CurrentDocument = _calibrationDocument;
                        DocumentList.Add(_calibrationDocument);
                    } 
                }
                else
                {
                    CurrentDocument = _calibrationDocument;
                    DocumentList.Add(_calibrationDocument);
                }
                DocumentList.Add(string.Empty);
                DocumentList = DocumentList;
            });
        }
    }
}
