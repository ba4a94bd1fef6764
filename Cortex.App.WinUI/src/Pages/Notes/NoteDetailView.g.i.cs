// The XAML compiler's .g.i.cs half of NoteDetailView (absent from the first commit), with the members of its
// .g.cs half that no committed piece holds: the view's Connect/GetBindingConnector, the binding setters and the
// rest of the steps template's bindings, and the root bindings' fields, constructor and view-model listener.
#pragma warning disable 1591

namespace Cortex.App.Pages.Notes
{
    partial class NoteDetailView : global::Microsoft.UI.Xaml.Controls.UserControl
    {
        private global::Microsoft.UI.Xaml.Controls.ItemsControl ActionRowsList; 
        private global::Microsoft.UI.Xaml.Controls.ItemsControl TurnsList; 
        private bool _contentLoaded;

        /// <summary>
        /// InitializeComponent()
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;

            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///Pages/Notes/NoteDetailView.xaml");
            global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Nested);
        }

        partial void UnloadObject(global::Microsoft.UI.Xaml.DependencyObject unloadableObject);

        private interface INoteDetailView_Bindings
        {
            void Initialize();
            void Update();
            void StopTracking();
            void DisconnectUnloadedObject(int connectionId);
        }
#pragma warning disable 0169    //  Proactively suppress unused field warning in case Bindings is not used.
        private INoteDetailView_Bindings Bindings;
#pragma warning restore 0169

        /// <summary>
        /// Connect()
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void Connect(int connectionId, object target)
        {
            switch(connectionId)
            {
            case 2: // Pages\Notes\NoteDetailView.xaml
                {
                    this.ActionRowsList = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsControl>(target);
                }
                break;
            case 3: // Pages\Notes\NoteDetailView.xaml
                {
                    this.TurnsList = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsControl>(target);
                }
                break;
            default:
                break;
            }
            this._contentLoaded = true;
        }

        /// <summary>
        /// GetBindingConnector(int connectionId, object target)
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
        {
            global::Microsoft.UI.Xaml.Markup.IComponentConnector returnValue = null;
            switch(connectionId)
            {
            case 1: // Pages\Notes\NoteDetailView.xaml
                {
                    global::Microsoft.UI.Xaml.Controls.UserControl element1 = (global::Microsoft.UI.Xaml.Controls.UserControl)target;
                    NoteDetailView_obj1_Bindings bindings = new NoteDetailView_obj1_Bindings();
                    returnValue = bindings;
                    bindings.SetDataRoot(this);
                    this.Bindings = bindings;
                    element1.Loading += bindings.Loading;
                }
                break;
            case 62: // Pages\Notes\NoteDetailView.xaml
                {
                    global::Microsoft.UI.Xaml.Controls.Grid element62 = (global::Microsoft.UI.Xaml.Controls.Grid)target;
                    NoteDetailView_obj62_Bindings bindings = new NoteDetailView_obj62_Bindings();
                    returnValue = bindings;
                    bindings.SetDataRoot(element62.DataContext);
                    element62.DataContextChanged += bindings.DataContextChangedHandler;
                    global::Microsoft.UI.Xaml.DataTemplate.SetExtensionInstance(element62, bindings);
                    global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.SetDataTemplateComponent(element62, bindings);
                }
                break;
            case 68: // Pages\Notes\NoteDetailView.xaml
                {
                    global::Microsoft.UI.Xaml.Controls.Grid element68 = (global::Microsoft.UI.Xaml.Controls.Grid)target;
                    NoteDetailView_obj68_Bindings bindings = new NoteDetailView_obj68_Bindings();
                    returnValue = bindings;
                    bindings.SetDataRoot(element68.DataContext);
                    element68.DataContextChanged += bindings.DataContextChangedHandler;
                    global::Microsoft.UI.Xaml.DataTemplate.SetExtensionInstance(element68, bindings);
                    global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.SetDataTemplateComponent(element68, bindings);
                }
                break;
            case 90: // Pages\Notes\NoteDetailView.xaml
                {
                    global::Microsoft.UI.Xaml.Controls.Grid element90 = (global::Microsoft.UI.Xaml.Controls.Grid)target;
                    NoteDetailView_obj90_Bindings bindings = new NoteDetailView_obj90_Bindings();
                    returnValue = bindings;
                    bindings.SetDataRoot(element90.DataContext);
                    element90.DataContextChanged += bindings.DataContextChangedHandler;
                    global::Microsoft.UI.Xaml.DataTemplate.SetExtensionInstance(element90, bindings);
                    global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.SetDataTemplateComponent(element90, bindings);
                }
                break;
            }
            return returnValue;
        }

        private sealed partial class NoteDetailView_obj90_Bindings
        {
            public void ProcessBindings(global::System.Object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                if (phase == 0)
                {
                    nextPhase = -1;
                    SetDataRoot(item);
                    if (!removedDataContextHandler)
                    {
                        removedDataContextHandler = true;
                        global::Microsoft.UI.Xaml.Controls.Grid obj = obj90.Target as global::Microsoft.UI.Xaml.Controls.Grid;
                        if (obj != null)
                        {
                            obj.DataContextChanged -= DataContextChangedHandler;
                        }
                    }
                    initialized = true;
                }
                Update_((global::Cortex.App.Pages.Notes.NoteStep) item, 1 << phase);
            }

            public void Recycle()
            {
            }

            public void Initialize()
            {
                if (!initialized)
                {
                    Update();
                }
            }

            public void Update()
            {
                Update_(dataRoot, NOT_PHASED);
                initialized = true;
            }

            public void StopTracking()
            {
            }

            public void DisconnectUnloadedObject(int connectionId)
            {
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }

            public bool SetDataRoot(global::System.Object newDataRoot)
            {
                if (newDataRoot != null)
                {
                    dataRoot = (global::Cortex.App.Pages.Notes.NoteStep) newDataRoot;
                    return true;
                }
                return false;
            }

            private void Update_(global::Cortex.App.Pages.Notes.NoteStep obj, int phase)
            {
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_Marker(obj.Marker, phase);
                        Update_Text(obj.Text, phase);
                    }
                }
            }
            private void Update_Marker(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj91, obj, null);
                }
            }
            private void Update_Text(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj92, obj, null);
                }
            }
        }

        private partial class NoteDetailView_obj1_Bindings
        {
            private global::Cortex.App.Pages.Notes.NoteDetailView dataRoot;
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            private global::Microsoft.UI.Xaml.Controls.Button obj16;
            private global::Microsoft.UI.Xaml.Controls.Border obj17;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj18;
            private global::Microsoft.UI.Xaml.Shapes.Ellipse obj19;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj20;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj21;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj22;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj23;
            private global::Microsoft.UI.Xaml.Controls.Grid obj24;
            private global::Microsoft.UI.Xaml.Controls.Border obj25;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj26;
            private global::Microsoft.UI.Xaml.Controls.ItemsControl obj27;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj33;
            private global::Microsoft.UI.Xaml.Controls.TextBox obj34;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj35;
            private global::Microsoft.UI.Xaml.Controls.ItemsControl obj36;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj37;
            private global::Microsoft.UI.Xaml.Controls.Grid obj42;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj43;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj44;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj45;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj46;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj47;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj48;
            private global::Microsoft.UI.Xaml.Controls.Grid obj49;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj50;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj51;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj52;
            private global::Microsoft.UI.Xaml.Controls.ItemsControl obj53;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj59;
            private global::Microsoft.UI.Xaml.Controls.ItemsControl obj60;
            private global::Microsoft.UI.Xaml.Controls.ItemsControl obj66;
            private global::Microsoft.UI.Xaml.Controls.ColumnDefinition obj79;
            private global::Microsoft.UI.Xaml.Controls.ColumnDefinition obj80;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj81;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj82;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj83;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj84;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj85;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj86;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj87;
            private global::Microsoft.UI.Xaml.Controls.ItemsControl obj88;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj93;
            private global::Microsoft.UI.Xaml.Controls.ItemsControl obj94;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj98;
            private global::Microsoft.UI.Xaml.Controls.ItemsControl obj99;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj104;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj105;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj106;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj107;
            private global::Microsoft.UI.Xaml.Controls.RadioButton obj108;
            private global::Microsoft.UI.Xaml.Controls.RadioButton obj109;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj110;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj111;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj112;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj113;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj114;
            private global::Microsoft.UI.Xaml.Controls.Button obj115;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj116;
            private global::Microsoft.UI.Xaml.Controls.Button obj117;
            private global::Microsoft.UI.Xaml.Controls.Button obj118;
            private global::Microsoft.UI.Xaml.Controls.TextBox obj119;
            private global::Microsoft.UI.Xaml.Controls.Button obj120;
            private global::Microsoft.UI.Xaml.Controls.Button obj121;
            private global::Microsoft.UI.Xaml.Controls.Button obj122;
            private global::Microsoft.UI.Xaml.Controls.Button obj123;
            private global::Microsoft.UI.Xaml.Controls.Button obj124;
            private global::Microsoft.UI.Xaml.Controls.Button obj125;
            private global::Microsoft.UI.Xaml.Controls.MenuFlyoutItem obj126;
            private global::Microsoft.UI.Xaml.Controls.MenuFlyoutItem obj127;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj128;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj129;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj130;

            private global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate> PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();

            private NoteDetailView_obj1_BindingsTracking bindingsTracking;

            public NoteDetailView_obj1_Bindings()
            {
                this.bindingsTracking = new NoteDetailView_obj1_BindingsTracking(this);
            }

            private delegate void InvokeFunctionDelegate(int phase);

            private partial class NoteDetailView_obj1_BindingsTracking
            {
                public void PropertyChanged_ViewModel(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    NoteDetailView_obj1_Bindings bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        global::Cortex.App.Pages.Notes.NoteDetailViewModel obj = sender as global::Cortex.App.Pages.Notes.NoteDetailViewModel;
                        if (global::System.String.IsNullOrEmpty(propName))
                        {
                            if (obj != null)
                            {
                                bindings.Update_ViewModel_ActionError(obj.ActionError, DATA_CHANGED);
                                bindings.Update_ViewModel_ActionItemsCount(obj.ActionItemsCount, DATA_CHANGED);
                                bindings.Update_ViewModel_ActionItemsLabel(obj.ActionItemsLabel, DATA_CHANGED);
                                bindings.Update_ViewModel_ActionRows(obj.ActionRows, DATA_CHANGED);
                                bindings.Update_ViewModel_BackCommand(obj.BackCommand, DATA_CHANGED);
                                bindings.Update_ViewModel_BackLabel(obj.BackLabel, DATA_CHANGED);
                                bindings.Update_ViewModel_BackToCortexCommand(obj.BackToCortexCommand, DATA_CHANGED);
                                bindings.Update_ViewModel_BackToCortexLabel(obj.BackToCortexLabel, DATA_CHANGED);
                                bindings.Update_ViewModel_CanGoBackToCortex(obj.CanGoBackToCortex, DATA_CHANGED);
                                bindings.Update_ViewModel_CanShowInFolder(obj.CanShowInFolder, DATA_CHANGED);
                                bindings.Update_ViewModel_CancelEditCommand(obj.CancelEditCommand, DATA_CHANGED);
                                bindings.Update_ViewModel_CancelLabel(obj.CancelLabel, DATA_CHANGED);
                                bindings.Update_ViewModel_Cast(obj.Cast, DATA_CHANGED);
                                bindings.Update_ViewModel_CastHeader(obj.CastHeader, DATA_CHANGED);
                                bindings.Update_ViewModel_CopyLabel(obj.CopyLabel, DATA_CHANGED);
                                bindings.Update_ViewModel_Decisions(obj.Decisions, DATA_CHANGED);
                                bindings.Update_ViewModel_DecisionsHeader(obj.DecisionsHeader, DATA_CHANGED);
                                bindings.Update_ViewModel_DeleteCommand(obj.DeleteCommand, DATA_CHANGED);
                                bindings.Update_ViewModel_DeleteLabel(obj.DeleteLabel, DATA_CHANGED);
                                bindings.Update_ViewModel_Draft(obj.Draft, DATA_CHANGED);
                                bindings.Update_ViewModel_DueLabel(obj.DueLabel, DATA_CHANGED);
                                bindings.Update_ViewModel_EditPrompt(obj.EditPrompt, DATA_CHANGED);
                                bindings.Update_ViewModel_ExportLabel(obj.ExportLabel, DATA_CHANGED);
                                bindings.Update_ViewModel_Eyebrow(obj.Eyebrow, DATA_CHANGED);
                                bindings.Update_ViewModel_FinishingLine(obj.FinishingLine, DATA_CHANGED);
                                bindings.Update_ViewModel_HasActionError(obj.HasActionError, DATA_CHANGED);
                                bindings.Update_ViewModel_HasActionItems(obj.HasActionItems, DATA_CHANGED);
                                bindings.Update_ViewModel_HasCast(obj.HasCast, DATA_CHANGED);
                                bindings.Update_ViewModel_HasDecisions(obj.HasDecisions, DATA_CHANGED);
                                bindings.Update_ViewModel_HasDecisionsOrQuestions(obj.HasDecisionsOrQuestions, DATA_CHANGED);
                                bindings.Update_ViewModel_HasDetail(obj.HasDetail, DATA_CHANGED);
                                bindings.Update_ViewModel_HasError(obj.HasError, DATA_CHANGED);
                                bindings.Update_ViewModel_HasKeyPoints(obj.HasKeyPoints, DATA_CHANGED);
                                bindings.Update_ViewModel_HasLocalNotice(obj.HasLocalNotice, DATA_CHANGED);
                                bindings.Update_ViewModel_HasOpenQuestions(obj.HasOpenQuestions, DATA_CHANGED);
                                bindings.Update_ViewModel_HasPeople(obj.HasPeople, DATA_CHANGED);
                                bindings.Update_ViewModel_HasSteps(obj.HasSteps, DATA_CHANGED);
                                bindings.Update_ViewModel_HasSummary(obj.HasSummary, DATA_CHANGED);
                                bindings.Update_ViewModel_HasTranscript(obj.HasTranscript, DATA_CHANGED);
                                bindings.Update_ViewModel_IsEditing(obj.IsEditing, DATA_CHANGED);
                                bindings.Update_ViewModel_IsFinishing(obj.IsFinishing, DATA_CHANGED);
                                bindings.Update_ViewModel_IsLoading(obj.IsLoading, DATA_CHANGED);
                                bindings.Update_ViewModel_IsLocal(obj.IsLocal, DATA_CHANGED);
                                bindings.Update_ViewModel_IsNotesTab(obj.IsNotesTab, DATA_CHANGED);
                                bindings.Update_ViewModel_IsTranscriptTab(obj.IsTranscriptTab, DATA_CHANGED);
                                bindings.Update_ViewModel_ItemLabel(obj.ItemLabel, DATA_CHANGED);
                                bindings.Update_ViewModel_KeyPoints(obj.KeyPoints, DATA_CHANGED);
                                bindings.Update_ViewModel_KeyPointsHeader(obj.KeyPointsHeader, DATA_CHANGED);
                                bindings.Update_ViewModel_LoadError(obj.LoadError, DATA_CHANGED);
                                bindings.Update_ViewModel_LocalNotice(obj.LocalNotice, DATA_CHANGED);
                                bindings.Update_ViewModel_MoreLabel(obj.MoreLabel, DATA_CHANGED);
                                bindings.Update_ViewModel_NoTurnMatches(obj.NoTurnMatches, DATA_CHANGED);
                                bindings.Update_ViewModel_NoTurnMatchesLine(obj.NoTurnMatchesLine, DATA_CHANGED);
                                bindings.Update_ViewModel_NotesTabDetail(obj.NotesTabDetail, DATA_CHANGED);
                                bindings.Update_ViewModel_NotesTabLabel(obj.NotesTabLabel, DATA_CHANGED);
                                bindings.Update_ViewModel_OpenQuestions(obj.OpenQuestions, DATA_CHANGED);
                                bindings.Update_ViewModel_OpenQuestionsHeader(obj.OpenQuestionsHeader, DATA_CHANGED);
                                bindings.Update_ViewModel_OwnerLabel(obj.OwnerLabel, DATA_CHANGED);
                                bindings.Update_ViewModel_People(obj.People, DATA_CHANGED);
                                bindings.Update_ViewModel_RenameCommand(obj.RenameCommand, DATA_CHANGED);
                                bindings.Update_ViewModel_RenameLabel(obj.RenameLabel, DATA_CHANGED);
                                bindings.Update_ViewModel_RetryCommand(obj.RetryCommand, DATA_CHANGED);
                                bindings.Update_ViewModel_SaidAtLabel(obj.SaidAtLabel, DATA_CHANGED);
                                bindings.Update_ViewModel_SaveEditCommand(obj.SaveEditCommand, DATA_CHANGED);
                                bindings.Update_ViewModel_SaveLabel(obj.SaveLabel, DATA_CHANGED);
                                bindings.Update_ViewModel_SearchTranscriptLabel(obj.SearchTranscriptLabel, DATA_CHANGED);
                                bindings.Update_ViewModel_ShowInFolderCommand(obj.ShowInFolderCommand, DATA_CHANGED);
                                bindings.Update_ViewModel_ShowInFolderLabel(obj.ShowInFolderLabel, DATA_CHANGED);
                                bindings.Update_ViewModel_ShowsDue(obj.ShowsDue, DATA_CHANGED);
                                bindings.Update_ViewModel_ShowsOutlineCopy(obj.ShowsOutlineCopy, DATA_CHANGED);
                                bindings.Update_ViewModel_ShowsPrimaryCopy(obj.ShowsPrimaryCopy, DATA_CHANGED);
                                bindings.Update_ViewModel_ShowsSaidAt(obj.ShowsSaidAt, DATA_CHANGED);
                                bindings.Update_ViewModel_Speakers(obj.Speakers, DATA_CHANGED);
                                bindings.Update_ViewModel_SpeakersLabel(obj.SpeakersLabel, DATA_CHANGED);
                                bindings.Update_ViewModel_Steps(obj.Steps, DATA_CHANGED);
                                bindings.Update_ViewModel_StepsHeader(obj.StepsHeader, DATA_CHANGED);
                                bindings.Update_ViewModel_Summary(obj.Summary, DATA_CHANGED);
                                bindings.Update_ViewModel_SummaryHeader(obj.SummaryHeader, DATA_CHANGED);
                                bindings.Update_ViewModel_Title(obj.Title, DATA_CHANGED);
                                bindings.Update_ViewModel_TranscriptQuery(obj.TranscriptQuery, DATA_CHANGED);
                                bindings.Update_ViewModel_TranscriptTabDetail(obj.TranscriptTabDetail, DATA_CHANGED);
                                bindings.Update_ViewModel_TranscriptTabLabel(obj.TranscriptTabLabel, DATA_CHANGED);
                                bindings.Update_ViewModel_UsesServer(obj.UsesServer, DATA_CHANGED);
                                bindings.Update_ViewModel_VisibleTurns(obj.VisibleTurns, DATA_CHANGED);
                            }
                        }
                        else
                        {
                            switch (propName)
                            {
                                case "ActionError":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_ActionError(obj.ActionError, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "ActionItemsCount":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_ActionItemsCount(obj.ActionItemsCount, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "ActionItemsLabel":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_ActionItemsLabel(obj.ActionItemsLabel, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "ActionRows":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_ActionRows(obj.ActionRows, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "BackCommand":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_BackCommand(obj.BackCommand, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "BackLabel":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_BackLabel(obj.BackLabel, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "BackToCortexCommand":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_BackToCortexCommand(obj.BackToCortexCommand, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "BackToCortexLabel":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_BackToCortexLabel(obj.BackToCortexLabel, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "CanGoBackToCortex":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_CanGoBackToCortex(obj.CanGoBackToCortex, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "CanShowInFolder":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_CanShowInFolder(obj.CanShowInFolder, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "CancelEditCommand":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_CancelEditCommand(obj.CancelEditCommand, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "CancelLabel":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_CancelLabel(obj.CancelLabel, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "Cast":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_Cast(obj.Cast, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "CastHeader":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_CastHeader(obj.CastHeader, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "CopyLabel":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_CopyLabel(obj.CopyLabel, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "Decisions":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_Decisions(obj.Decisions, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "DecisionsHeader":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_DecisionsHeader(obj.DecisionsHeader, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "DeleteCommand":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_DeleteCommand(obj.DeleteCommand, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "DeleteLabel":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_DeleteLabel(obj.DeleteLabel, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "Draft":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_Draft(obj.Draft, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "DueLabel":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_DueLabel(obj.DueLabel, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "EditPrompt":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_EditPrompt(obj.EditPrompt, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "ExportLabel":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_ExportLabel(obj.ExportLabel, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "Eyebrow":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_Eyebrow(obj.Eyebrow, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "FinishingLine":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_FinishingLine(obj.FinishingLine, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasActionError":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasActionError(obj.HasActionError, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasActionItems":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasActionItems(obj.HasActionItems, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasCast":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasCast(obj.HasCast, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasDecisions":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasDecisions(obj.HasDecisions, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasDecisionsOrQuestions":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasDecisionsOrQuestions(obj.HasDecisionsOrQuestions, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasDetail":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasDetail(obj.HasDetail, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasError":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasError(obj.HasError, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasKeyPoints":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasKeyPoints(obj.HasKeyPoints, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasLocalNotice":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasLocalNotice(obj.HasLocalNotice, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasOpenQuestions":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasOpenQuestions(obj.HasOpenQuestions, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasPeople":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasPeople(obj.HasPeople, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasSteps":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasSteps(obj.HasSteps, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasSummary":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasSummary(obj.HasSummary, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "HasTranscript":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_HasTranscript(obj.HasTranscript, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "IsEditing":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_IsEditing(obj.IsEditing, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "IsFinishing":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_IsFinishing(obj.IsFinishing, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "IsLoading":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_IsLoading(obj.IsLoading, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "IsLocal":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_IsLocal(obj.IsLocal, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "IsNotesTab":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_IsNotesTab(obj.IsNotesTab, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "IsTranscriptTab":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_IsTranscriptTab(obj.IsTranscriptTab, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "ItemLabel":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_ItemLabel(obj.ItemLabel, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "KeyPoints":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_KeyPoints(obj.KeyPoints, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "KeyPointsHeader":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_KeyPointsHeader(obj.KeyPointsHeader, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "LoadError":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_LoadError(obj.LoadError, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "LocalNotice":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_LocalNotice(obj.LocalNotice, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "MoreLabel":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_MoreLabel(obj.MoreLabel, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "NoTurnMatches":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_NoTurnMatches(obj.NoTurnMatches, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "NoTurnMatchesLine":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_NoTurnMatchesLine(obj.NoTurnMatchesLine, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "NotesTabDetail":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_NotesTabDetail(obj.NotesTabDetail, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "NotesTabLabel":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_NotesTabLabel(obj.NotesTabLabel, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "OpenQuestions":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_OpenQuestions(obj.OpenQuestions, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "OpenQuestionsHeader":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_OpenQuestionsHeader(obj.OpenQuestionsHeader, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "OwnerLabel":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_OwnerLabel(obj.OwnerLabel, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "People":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_People(obj.People, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "RenameCommand":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_RenameCommand(obj.RenameCommand, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "RenameLabel":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_RenameLabel(obj.RenameLabel, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "RetryCommand":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_RetryCommand(obj.RetryCommand, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "SaidAtLabel":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_SaidAtLabel(obj.SaidAtLabel, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "SaveEditCommand":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_SaveEditCommand(obj.SaveEditCommand, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "SaveLabel":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_SaveLabel(obj.SaveLabel, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "SearchTranscriptLabel":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_SearchTranscriptLabel(obj.SearchTranscriptLabel, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "ShowInFolderCommand":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_ShowInFolderCommand(obj.ShowInFolderCommand, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "ShowInFolderLabel":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_ShowInFolderLabel(obj.ShowInFolderLabel, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "ShowsDue":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_ShowsDue(obj.ShowsDue, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "ShowsOutlineCopy":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_ShowsOutlineCopy(obj.ShowsOutlineCopy, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "ShowsPrimaryCopy":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_ShowsPrimaryCopy(obj.ShowsPrimaryCopy, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "ShowsSaidAt":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_ShowsSaidAt(obj.ShowsSaidAt, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "Speakers":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_Speakers(obj.Speakers, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "SpeakersLabel":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_SpeakersLabel(obj.SpeakersLabel, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "Steps":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_Steps(obj.Steps, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "StepsHeader":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_StepsHeader(obj.StepsHeader, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "Summary":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_Summary(obj.Summary, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "SummaryHeader":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_SummaryHeader(obj.SummaryHeader, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "Title":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_Title(obj.Title, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "TranscriptQuery":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_TranscriptQuery(obj.TranscriptQuery, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "TranscriptTabDetail":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_TranscriptTabDetail(obj.TranscriptTabDetail, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "TranscriptTabLabel":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_TranscriptTabLabel(obj.TranscriptTabLabel, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "UsesServer":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_UsesServer(obj.UsesServer, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "VisibleTurns":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_VisibleTurns(obj.VisibleTurns, DATA_CHANGED);
                                    }
                                    break;
                                }
                                default:
                                    break;
                            }
                        }
                        bindings.CompleteUpdate(DATA_CHANGED);
                    }
                }

                public void RegisterTwoWayListener_34(global::Microsoft.UI.Xaml.Controls.TextBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(global::Microsoft.UI.Xaml.Controls.TextBox.TextProperty, (sender, prop) =>
                    {
                        var bindingObj = this.TryGetBindingObject();
                        if (bindingObj != null)
                        {
                            bindingObj.UpdateTwoWay_34_Text();
                        }
                    });
                }
                public void RegisterTwoWayListener_108(global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton.IsCheckedProperty, (sender, prop) =>
                    {
                        var bindingObj = this.TryGetBindingObject();
                        if (bindingObj != null)
                        {
                            bindingObj.UpdateTwoWay_108_IsChecked();
                        }
                    });
                }
                public void RegisterTwoWayListener_109(global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton.IsCheckedProperty, (sender, prop) =>
                    {
                        var bindingObj = this.TryGetBindingObject();
                        if (bindingObj != null)
                        {
                            bindingObj.UpdateTwoWay_109_IsChecked();
                        }
                    });
                }
                public void RegisterTwoWayListener_119(global::Microsoft.UI.Xaml.Controls.TextBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(global::Microsoft.UI.Xaml.Controls.TextBox.TextProperty, (sender, prop) =>
                    {
                        var bindingObj = this.TryGetBindingObject();
                        if (bindingObj != null)
                        {
                            bindingObj.UpdateTwoWay_119_Text();
                        }
                    });
                }

                public void UpdateChildListeners_ViewModel(global::Cortex.App.Pages.Notes.NoteDetailViewModel obj)
                {
                    if (obj != cache_ViewModel)
                    {
                        if (cache_ViewModel != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)cache_ViewModel).PropertyChanged -= PropertyChanged_ViewModel;
                            cache_ViewModel = null;
                        }
                        if (obj != null)
                        {
                            cache_ViewModel = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_ViewModel;
                        }
                    }
                }
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal static class XamlBindingSetters
        {
            public static void Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(global::Microsoft.UI.Xaml.DependencyObject obj, global::System.String value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.String)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.String), targetNullValue);
                }
                global::Microsoft.UI.Xaml.Automation.AutomationProperties.SetName(obj, value);
            }
            public static void Set_Microsoft_UI_Xaml_Controls_ColumnDefinition_Width(global::Microsoft.UI.Xaml.Controls.ColumnDefinition obj, global::Microsoft.UI.Xaml.GridLength value)
            {
                obj.Width = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(global::Microsoft.UI.Xaml.Controls.ContentControl obj, global::System.Object value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.Object)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.Object), targetNullValue);
                }
                obj.Content = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_Grid_Column(global::Microsoft.UI.Xaml.FrameworkElement obj, global::System.Int32 value)
            {
                global::Microsoft.UI.Xaml.Controls.Grid.SetColumn(obj, value);
            }
            public static void Set_Microsoft_UI_Xaml_Controls_Grid_ColumnSpan(global::Microsoft.UI.Xaml.FrameworkElement obj, global::System.Int32 value)
            {
                global::Microsoft.UI.Xaml.Controls.Grid.SetColumnSpan(obj, value);
            }
            public static void Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(global::Microsoft.UI.Xaml.Controls.ItemsControl obj, global::System.Object value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.Object)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.Object), targetNullValue);
                }
                obj.ItemsSource = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_MenuFlyoutItem_Command(global::Microsoft.UI.Xaml.Controls.MenuFlyoutItem obj, global::System.Windows.Input.ICommand value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.Windows.Input.ICommand)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.Windows.Input.ICommand), targetNullValue);
                }
                obj.Command = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_MenuFlyoutItem_Text(global::Microsoft.UI.Xaml.Controls.MenuFlyoutItem obj, global::System.String value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.String)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.String), targetNullValue);
                }
                obj.Text = value ?? global::System.String.Empty;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase obj, global::System.Windows.Input.ICommand value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.Windows.Input.ICommand)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.Windows.Input.ICommand), targetNullValue);
                }
                obj.Command = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton obj, global::System.Nullable<global::System.Boolean> value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.Nullable<global::System.Boolean>)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.Nullable<global::System.Boolean>), targetNullValue);
                }
                obj.IsChecked = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_TextBlock_Foreground(global::Microsoft.UI.Xaml.Controls.TextBlock obj, global::Microsoft.UI.Xaml.Media.Brush value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::Microsoft.UI.Xaml.Media.Brush)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::Microsoft.UI.Xaml.Media.Brush), targetNullValue);
                }
                obj.Foreground = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(global::Microsoft.UI.Xaml.Controls.TextBlock obj, global::System.String value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.String)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.String), targetNullValue);
                }
                obj.Text = value ?? global::System.String.Empty;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_TextBlock_TextDecorations(global::Microsoft.UI.Xaml.Controls.TextBlock obj, global::Windows.UI.Text.TextDecorations value)
            {
                obj.TextDecorations = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_TextBox_PlaceholderText(global::Microsoft.UI.Xaml.Controls.TextBox obj, global::System.String value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.String)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.String), targetNullValue);
                }
                obj.PlaceholderText = value ?? global::System.String.Empty;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_TextBox_Text(global::Microsoft.UI.Xaml.Controls.TextBox obj, global::System.String value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.String)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.String), targetNullValue);
                }
                obj.Text = value ?? global::System.String.Empty;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(global::Microsoft.UI.Xaml.DependencyObject obj, global::System.Object value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.Object)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.Object), targetNullValue);
                }
                global::Microsoft.UI.Xaml.Controls.ToolTipService.SetToolTip(obj, value);
            }
            public static void Set_Microsoft_UI_Xaml_Shapes_Shape_Fill(global::Microsoft.UI.Xaml.Shapes.Shape obj, global::Microsoft.UI.Xaml.Media.Brush value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::Microsoft.UI.Xaml.Media.Brush)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::Microsoft.UI.Xaml.Media.Brush), targetNullValue);
                }
                obj.Fill = value;
            }
            public static void Set_Microsoft_UI_Xaml_UIElement_IsHitTestVisible(global::Microsoft.UI.Xaml.UIElement obj, global::System.Boolean value)
            {
                obj.IsHitTestVisible = value;
            }
            public static void Set_Microsoft_UI_Xaml_UIElement_IsTabStop(global::Microsoft.UI.Xaml.UIElement obj, global::System.Boolean value)
            {
                obj.IsTabStop = value;
            }
            public static void Set_Microsoft_UI_Xaml_UIElement_Visibility(global::Microsoft.UI.Xaml.UIElement obj, global::Microsoft.UI.Xaml.Visibility value)
            {
                obj.Visibility = value;
            }
        }
    }
}
