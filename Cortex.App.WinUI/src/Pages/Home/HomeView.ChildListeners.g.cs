#pragma warning disable 1591

    namespace Cortex.App.Pages.Home
    {
        public sealed partial class HomeView : global::Microsoft.UI.Xaml.Controls.UserControl, 
            global::Microsoft.UI.Xaml.Markup.IComponentConnector
        {
            
            private partial class HomeView_obj1_Bindings :
                global::Microsoft.UI.Xaml.Markup.IComponentConnector,
                IHomeView_Bindings
            {
                private partial class HomeView_obj1_BindingsTracking
                {
                    public void PropertyChanged_ViewModel_MeetingUploadPrompt(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                    {
                        HomeView.HomeView_obj1_Bindings bindings = this.TryGetBindingObject();
                        if(bindings != null)
                        {
                            string propName = e.PropertyName;
                            global::Cortex.App.Settings.LocalMeetingUploadPromptViewModel obj = sender as global::Cortex.App.Settings.LocalMeetingUploadPromptViewModel;
                            if(string.IsNullOrEmpty(propName))
                            {
                                // Update all properties
                                if(obj != null)
                                {
                                    bindings.Update_ViewModel_MeetingUploadPrompt_IsVisible(obj.IsVisible, DATA_CHANGED);
                                    bindings.Update_ViewModel_MeetingUploadPrompt_Text(obj.Text, DATA_CHANGED);
                                    bindings.Update_ViewModel_MeetingUploadPrompt_KeepLabel(obj.KeepLabel, DATA_CHANGED);
                                    bindings.Update_ViewModel_MeetingUploadPrompt_KeepCommand(obj.KeepCommand, DATA_CHANGED);
                                    bindings.Update_ViewModel_MeetingUploadPrompt_UploadLabel(obj.UploadLabel, DATA_CHANGED);
                                    bindings.Update_ViewModel_MeetingUploadPrompt_UploadCommand(obj.UploadCommand, DATA_CHANGED);
                                }
                                else
                                {
                                    bindings.UpdateFallback_ViewModel_MeetingUploadPrompt_IsVisible(DATA_CHANGED);
                                    bindings.UpdateFallback_ViewModel_MeetingUploadPrompt_Text(DATA_CHANGED);
                                    bindings.UpdateFallback_ViewModel_MeetingUploadPrompt_KeepLabel(DATA_CHANGED);
                                    bindings.UpdateFallback_ViewModel_MeetingUploadPrompt_UploadLabel(DATA_CHANGED);
                                }
                            } else {
                                switch(propName)
                                {
                                    case "IsVisible":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_MeetingUploadPrompt_IsVisible(obj.IsVisible, DATA_CHANGED);
                                        } else {
                                            bindings.UpdateFallback_ViewModel_MeetingUploadPrompt_IsVisible(DATA_CHANGED);
                                        }

                                        break;
                                    case "Text":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_MeetingUploadPrompt_Text(obj.Text, DATA_CHANGED);
                                        } else {
                                            bindings.UpdateFallback_ViewModel_MeetingUploadPrompt_Text(DATA_CHANGED);
                                        }

                                        break;
                                    case "KeepLabel":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_MeetingUploadPrompt_KeepLabel(obj.KeepLabel, DATA_CHANGED);
                                        } else {
                                            bindings.UpdateFallback_ViewModel_MeetingUploadPrompt_KeepLabel(DATA_CHANGED);
                                        }

                                        break;
                                    case "KeepCommand":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_MeetingUploadPrompt_KeepCommand(obj.KeepCommand, DATA_CHANGED);
                                        }

                                        break;
                                    case "UploadLabel":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_MeetingUploadPrompt_UploadLabel(obj.UploadLabel, DATA_CHANGED);
                                        } else {
                                            bindings.UpdateFallback_ViewModel_MeetingUploadPrompt_UploadLabel(DATA_CHANGED);
                                        }

                                        break;
                                    case "UploadCommand":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_MeetingUploadPrompt_UploadCommand(obj.UploadCommand, DATA_CHANGED);
                                        }

                                        break;
                                }
                            }
                            bindings.CompleteUpdate(DATA_CHANGED);
                        }
                    }

                    public void UpdateChildListeners_ViewModel_MeetingUploadPrompt(global::Cortex.App.Settings.LocalMeetingUploadPromptViewModel obj)
                    {
                        if (obj != cache_ViewModel_MeetingUploadPrompt)
                        {
                            if (cache_ViewModel_MeetingUploadPrompt != null)
                            {
                                ((global::System.ComponentModel.INotifyPropertyChanged)cache_ViewModel_MeetingUploadPrompt).PropertyChanged -= PropertyChanged_ViewModel_MeetingUploadPrompt;
                                cache_ViewModel_MeetingUploadPrompt = null;
                            }
                            if(obj != null)
                            {
                                cache_ViewModel_MeetingUploadPrompt = obj;
                                ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_ViewModel_MeetingUploadPrompt;
                            }
                        }
                    }

                    public void PropertyChanged_ViewModel_OfflineNudge(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                    {
                        HomeView.HomeView_obj1_Bindings bindings = this.TryGetBindingObject();
                        if(bindings != null)
                        {
                            string propName = e.PropertyName;
                            global::Cortex.App.Settings.OfflineNudgeViewModel obj = sender as global::Cortex.App.Settings.OfflineNudgeViewModel;
                            if(string.IsNullOrEmpty(propName))
                            {
                                // Update all properties
                                if(obj != null)
                                {
                                    bindings.Update_ViewModel_OfflineNudge_IsVisible(obj.IsVisible, DATA_CHANGED);
                                    bindings.Update_ViewModel_OfflineNudge_Text(obj.Text, DATA_CHANGED);
                                    bindings.Update_ViewModel_OfflineNudge_ActionLabel(obj.ActionLabel, DATA_CHANGED);
                                    bindings.Update_ViewModel_OfflineNudge_WorkOfflineCommand(obj.WorkOfflineCommand, DATA_CHANGED);
                                    bindings.Update_ViewModel_OfflineNudge_DismissCommand(obj.DismissCommand, DATA_CHANGED);
                                }
                                else
                                {
                                    bindings.UpdateFallback_ViewModel_OfflineNudge_IsVisible(DATA_CHANGED);
                                    bindings.UpdateFallback_ViewModel_OfflineNudge_Text(DATA_CHANGED);
                                    bindings.UpdateFallback_ViewModel_OfflineNudge_ActionLabel(DATA_CHANGED);
                                }
                            } else {
                                switch(propName)
                                {
                                    case "IsVisible":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_OfflineNudge_IsVisible(obj.IsVisible, DATA_CHANGED);
                                        } else {
                                            bindings.UpdateFallback_ViewModel_OfflineNudge_IsVisible(DATA_CHANGED);
                                        }

                                        break;
                                    case "Text":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_OfflineNudge_Text(obj.Text, DATA_CHANGED);
                                        } else {
                                            bindings.UpdateFallback_ViewModel_OfflineNudge_Text(DATA_CHANGED);
                                        }

                                        break;
                                    case "ActionLabel":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_OfflineNudge_ActionLabel(obj.ActionLabel, DATA_CHANGED);
                                        } else {
                                            bindings.UpdateFallback_ViewModel_OfflineNudge_ActionLabel(DATA_CHANGED);
                                        }

                                        break;
                                    case "WorkOfflineCommand":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_OfflineNudge_WorkOfflineCommand(obj.WorkOfflineCommand, DATA_CHANGED);
                                        }

                                        break;
                                    case "DismissCommand":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_OfflineNudge_DismissCommand(obj.DismissCommand, DATA_CHANGED);
                                        }

                                        break;
                                }
                            }
                            bindings.CompleteUpdate(DATA_CHANGED);
                        }
                    }

                    public void UpdateChildListeners_ViewModel_OfflineNudge(global::Cortex.App.Settings.OfflineNudgeViewModel obj)
                    {
                        if (obj != cache_ViewModel_OfflineNudge)
                        {
                            if (cache_ViewModel_OfflineNudge != null)
                            {
                                ((global::System.ComponentModel.INotifyPropertyChanged)cache_ViewModel_OfflineNudge).PropertyChanged -= PropertyChanged_ViewModel_OfflineNudge;
                                cache_ViewModel_OfflineNudge = null;
                            }
                            if(obj != null)
                            {
                                cache_ViewModel_OfflineNudge = obj;
                                ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_ViewModel_OfflineNudge;
                            }
                        }
                    }

                    public void PropertyChanged_ViewModel_StudioSections(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                    {
                        HomeView.HomeView_obj1_Bindings bindings = this.TryGetBindingObject();
                        if(bindings != null)
                        {
                            string propName = e.PropertyName;
                            global::Cortex.App.Pages.Home.StudioHomeSectionsViewModel obj = sender as global::Cortex.App.Pages.Home.StudioHomeSectionsViewModel;
                            if(string.IsNullOrEmpty(propName))
                            {
                                // Update all properties
                                if(obj != null)
                                {
                                    bindings.Update_ViewModel_StudioSections_ShowsNeedsYou(obj.ShowsNeedsYou, DATA_CHANGED);
                                    bindings.Update_ViewModel_StudioSections_HasPrompts(obj.HasPrompts, DATA_CHANGED);
                                    bindings.Update_ViewModel_StudioSections_Prompts(obj.Prompts, DATA_CHANGED);
                                    bindings.Update_ViewModel_StudioSections_ShowsReady(obj.ShowsReady, DATA_CHANGED);
                                    bindings.Update_ViewModel_StudioSections_NeedsYou(obj.NeedsYou, DATA_CHANGED);
                                    bindings.Update_ViewModel_StudioSections_HasNeedsYou(obj.HasNeedsYou, DATA_CHANGED);
                                }
                                else
                                {
                                    bindings.UpdateFallback_ViewModel_StudioSections_ShowsNeedsYou(DATA_CHANGED);
                                    bindings.UpdateFallback_ViewModel_StudioSections_HasPrompts(DATA_CHANGED);
                                    bindings.UpdateFallback_ViewModel_StudioSections_ShowsReady(DATA_CHANGED);
                                    bindings.UpdateFallback_ViewModel_StudioSections_HasNeedsYou(DATA_CHANGED);
                                }
                            } else {
                                switch(propName)
                                {
                                    case "ShowsNeedsYou":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_StudioSections_ShowsNeedsYou(obj.ShowsNeedsYou, DATA_CHANGED);
                                        } else {
                                            bindings.UpdateFallback_ViewModel_StudioSections_ShowsNeedsYou(DATA_CHANGED);
                                        }

                                        break;
                                    case "HasPrompts":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_StudioSections_HasPrompts(obj.HasPrompts, DATA_CHANGED);
                                        } else {
                                            bindings.UpdateFallback_ViewModel_StudioSections_HasPrompts(DATA_CHANGED);
                                        }

                                        break;
                                    case "Prompts":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_StudioSections_Prompts(obj.Prompts, DATA_CHANGED);
                                        }

                                        break;
                                    case "ShowsReady":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_StudioSections_ShowsReady(obj.ShowsReady, DATA_CHANGED);
                                        } else {
                                            bindings.UpdateFallback_ViewModel_StudioSections_ShowsReady(DATA_CHANGED);
                                        }

                                        break;
                                    case "NeedsYou":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_StudioSections_NeedsYou(obj.NeedsYou, DATA_CHANGED);
                                        }

                                        break;
                                    case "HasNeedsYou":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_StudioSections_HasNeedsYou(obj.HasNeedsYou, DATA_CHANGED);
                                        } else {
                                            bindings.UpdateFallback_ViewModel_StudioSections_HasNeedsYou(DATA_CHANGED);
                                        }

                                        break;
                                }
                            }
                            bindings.CompleteUpdate(DATA_CHANGED);
                        }
                    }

                    public void UpdateChildListeners_ViewModel_StudioSections(global::Cortex.App.Pages.Home.StudioHomeSectionsViewModel obj)
                    {
                        if (obj != cache_ViewModel_StudioSections)
                        {
                            if (cache_ViewModel_StudioSections != null)
                            {
                                ((global::System.ComponentModel.INotifyPropertyChanged)cache_ViewModel_StudioSections).PropertyChanged -= PropertyChanged_ViewModel_StudioSections;
                                cache_ViewModel_StudioSections = null;
                            }
                            if(obj != null)
                            {
                                cache_ViewModel_StudioSections = obj;
                                ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_ViewModel_StudioSections;
                            }
                        }
                    }

                    public void PropertyChanged_ViewModel_Suggestions(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                    {
                        HomeView.HomeView_obj1_Bindings bindings = this.TryGetBindingObject();
                        if(bindings != null)
                        {
                            string propName = e.PropertyName;
                            global::Cortex.App.Pages.Home.HomeSectionViewModel<global::Cortex.App.Pages.Home.SuggestionRow> obj = sender as global::Cortex.App.Pages.Home.HomeSectionViewModel<global::Cortex.App.Pages.Home.SuggestionRow>;
                            if(string.IsNullOrEmpty(propName))
                            {
                                // Update all properties
                                if(obj != null)
                                {
                                    bindings.Update_ViewModel_Suggestions_IsVisible(obj.IsVisible, DATA_CHANGED);
                                }
                            } else {
                                switch(propName)
                                {
                                    case "IsVisible":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_Suggestions_IsVisible(obj.IsVisible, DATA_CHANGED);
                                        }

                                        break;
                                }
                            }
                            bindings.CompleteUpdate(DATA_CHANGED);
                        }
                    }

                    public void UpdateChildListeners_ViewModel_Suggestions(global::Cortex.App.Pages.Home.HomeSectionViewModel<global::Cortex.App.Pages.Home.SuggestionRow> obj)
                    {
                        if (obj != cache_ViewModel_Suggestions)
                        {
                            if (cache_ViewModel_Suggestions != null)
                            {
                                ((global::System.ComponentModel.INotifyPropertyChanged)cache_ViewModel_Suggestions).PropertyChanged -= PropertyChanged_ViewModel_Suggestions;
                                cache_ViewModel_Suggestions = null;
                            }
                            if(obj != null)
                            {
                                cache_ViewModel_Suggestions = obj;
                                ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_ViewModel_Suggestions;
                            }
                        }
                    }

                    public void PropertyChanged_ViewModel_Recent(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                    {
                        HomeView.HomeView_obj1_Bindings bindings = this.TryGetBindingObject();
                        if(bindings != null)
                        {
                            string propName = e.PropertyName;
                            global::Cortex.App.Pages.Home.HomeSectionViewModel<global::Cortex.App.Pages.Home.CallRow> obj = sender as global::Cortex.App.Pages.Home.HomeSectionViewModel<global::Cortex.App.Pages.Home.CallRow>;
                            if(string.IsNullOrEmpty(propName))
                            {
                                // Update all properties
                                if(obj != null)
                                {
                                    bindings.Update_ViewModel_Recent_IsVisible(obj.IsVisible, DATA_CHANGED);
                                    bindings.Update_ViewModel_Recent_ShowsSeeAll(obj.ShowsSeeAll, DATA_CHANGED);
                                }
                            } else {
                                switch(propName)
                                {
                                    case "IsVisible":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_Recent_IsVisible(obj.IsVisible, DATA_CHANGED);
                                        }

                                        break;
                                    case "ShowsSeeAll":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_Recent_ShowsSeeAll(obj.ShowsSeeAll, DATA_CHANGED);
                                        }

                                        break;
                                }
                            }
                            bindings.CompleteUpdate(DATA_CHANGED);
                        }
                    }

                    public void UpdateChildListeners_ViewModel_Recent(global::Cortex.App.Pages.Home.HomeSectionViewModel<global::Cortex.App.Pages.Home.CallRow> obj)
                    {
                        if (obj != cache_ViewModel_Recent)
                        {
                            if (cache_ViewModel_Recent != null)
                            {
                                ((global::System.ComponentModel.INotifyPropertyChanged)cache_ViewModel_Recent).PropertyChanged -= PropertyChanged_ViewModel_Recent;
                                cache_ViewModel_Recent = null;
                            }
                            if(obj != null)
                            {
                                cache_ViewModel_Recent = obj;
                                ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_ViewModel_Recent;
                            }
                        }
                    }

                    public void PropertyChanged_ViewModel_Improve(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                    {
                        HomeView.HomeView_obj1_Bindings bindings = this.TryGetBindingObject();
                        if(bindings != null)
                        {
                            string propName = e.PropertyName;
                            global::Cortex.App.Pages.Home.HomeSectionViewModel<global::Cortex.App.Pages.Home.ImproveCard> obj = sender as global::Cortex.App.Pages.Home.HomeSectionViewModel<global::Cortex.App.Pages.Home.ImproveCard>;
                            if(string.IsNullOrEmpty(propName))
                            {
                                // Update all properties
                                if(obj != null)
                                {
                                    bindings.Update_ViewModel_Improve_IsVisible(obj.IsVisible, DATA_CHANGED);
                                }
                            } else {
                                switch(propName)
                                {
                                    case "IsVisible":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_Improve_IsVisible(obj.IsVisible, DATA_CHANGED);
                                        }

                                        break;
                                }
                            }
                            bindings.CompleteUpdate(DATA_CHANGED);
                        }
                    }

                    public void UpdateChildListeners_ViewModel_Improve(global::Cortex.App.Pages.Home.HomeSectionViewModel<global::Cortex.App.Pages.Home.ImproveCard> obj)
                    {
                        if (obj != cache_ViewModel_Improve)
                        {
                            if (cache_ViewModel_Improve != null)
                            {
                                ((global::System.ComponentModel.INotifyPropertyChanged)cache_ViewModel_Improve).PropertyChanged -= PropertyChanged_ViewModel_Improve;
                                cache_ViewModel_Improve = null;
                            }
                            if(obj != null)
                            {
                                cache_ViewModel_Improve = obj;
                                ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_ViewModel_Improve;
                            }
                        }
                    }

                    public void PropertyChanged_ViewModel_Lists(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                    {
                        HomeView.HomeView_obj1_Bindings bindings = this.TryGetBindingObject();
                        if(bindings != null)
                        {
                            string propName = e.PropertyName;
                            global::Cortex.App.Pages.Home.HomeSectionViewModel<global::Cortex.App.Pages.Home.ListRow> obj = sender as global::Cortex.App.Pages.Home.HomeSectionViewModel<global::Cortex.App.Pages.Home.ListRow>;
                            if(string.IsNullOrEmpty(propName))
                            {
                                // Update all properties
                                if(obj != null)
                                {
                                    bindings.Update_ViewModel_Lists_IsVisible(obj.IsVisible, DATA_CHANGED);
                                    bindings.Update_ViewModel_Lists_ShowsSeeAll(obj.ShowsSeeAll, DATA_CHANGED);
                                }
                            } else {
                                switch(propName)
                                {
                                    case "IsVisible":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_Lists_IsVisible(obj.IsVisible, DATA_CHANGED);
                                        }

                                        break;
                                    case "ShowsSeeAll":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_Lists_ShowsSeeAll(obj.ShowsSeeAll, DATA_CHANGED);
                                        }

                                        break;
                                }
                            }
                            bindings.CompleteUpdate(DATA_CHANGED);
                        }
                    }

                    public void UpdateChildListeners_ViewModel_Lists(global::Cortex.App.Pages.Home.HomeSectionViewModel<global::Cortex.App.Pages.Home.ListRow> obj)
                    {
                        if (obj != cache_ViewModel_Lists)
                        {
                            if (cache_ViewModel_Lists != null)
                            {
                                ((global::System.ComponentModel.INotifyPropertyChanged)cache_ViewModel_Lists).PropertyChanged -= PropertyChanged_ViewModel_Lists;
                                cache_ViewModel_Lists = null;
                            }
                            if(obj != null)
                            {
                                cache_ViewModel_Lists = obj;
                                ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_ViewModel_Lists;
                            }
                        }
                    }

                    public void PropertyChanged_ViewModel_Notes(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                    {
                        HomeView.HomeView_obj1_Bindings bindings = this.TryGetBindingObject();
                        if(bindings != null)
                        {
                            string propName = e.PropertyName;
                            global::Cortex.App.Pages.Home.HomeSectionViewModel<global::Cortex.App.Pages.Home.NoteRow> obj = sender as global::Cortex.App.Pages.Home.HomeSectionViewModel<global::Cortex.App.Pages.Home.NoteRow>;
                            if(string.IsNullOrEmpty(propName))
                            {
                                // Update all properties
                                if(obj != null)
                                {
                                    bindings.Update_ViewModel_Notes_IsVisible(obj.IsVisible, DATA_CHANGED);
                                    bindings.Update_ViewModel_Notes_IsEmpty(obj.IsEmpty, DATA_CHANGED);
                                    bindings.Update_ViewModel_Notes_ShowsSeeAll(obj.ShowsSeeAll, DATA_CHANGED);
                                }
                            } else {
                                switch(propName)
                                {
                                    case "IsVisible":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_Notes_IsVisible(obj.IsVisible, DATA_CHANGED);
                                        }

                                        break;
                                    case "IsEmpty":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_Notes_IsEmpty(obj.IsEmpty, DATA_CHANGED);
                                        }

                                        break;
                                    case "ShowsSeeAll":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_Notes_ShowsSeeAll(obj.ShowsSeeAll, DATA_CHANGED);
                                        }

                                        break;
                                }
                            }
                            bindings.CompleteUpdate(DATA_CHANGED);
                        }
                    }

                    public void UpdateChildListeners_ViewModel_Notes(global::Cortex.App.Pages.Home.HomeSectionViewModel<global::Cortex.App.Pages.Home.NoteRow> obj)
                    {
                        if (obj != cache_ViewModel_Notes)
                        {
                            if (cache_ViewModel_Notes != null)
                            {
                                ((global::System.ComponentModel.INotifyPropertyChanged)cache_ViewModel_Notes).PropertyChanged -= PropertyChanged_ViewModel_Notes;
                                cache_ViewModel_Notes = null;
                            }
                            if(obj != null)
                            {
                                cache_ViewModel_Notes = obj;
                                ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_ViewModel_Notes;
                            }
                        }
                    }

                    public void PropertyChanged_ViewModel_Today(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                    {
                        HomeView.HomeView_obj1_Bindings bindings = this.TryGetBindingObject();
                        if(bindings != null)
                        {
                            string propName = e.PropertyName;
                            global::Cortex.App.Pages.Home.TodayCardViewModel obj = sender as global::Cortex.App.Pages.Home.TodayCardViewModel;
                            if(string.IsNullOrEmpty(propName))
                            {
                                // Update all properties
                                if(obj != null)
                                {
                                    bindings.Update_ViewModel_Today_DateLine(obj.DateLine, DATA_CHANGED);
                                    bindings.Update_ViewModel_Today_Summary(obj.Summary, DATA_CHANGED);
                                    bindings.Update_ViewModel_Today_ShowsSummary(obj.ShowsSummary, DATA_CHANGED);
                                    bindings.Update_ViewModel_Today_ShowsBriefing(obj.ShowsBriefing, DATA_CHANGED);
                                    bindings.Update_ViewModel_Today_ShowsStatus(obj.ShowsStatus, DATA_CHANGED);
                                    bindings.Update_ViewModel_Today_HasDay(obj.HasDay, DATA_CHANGED);
                                    bindings.Update_ViewModel_Today_NeedsYou(obj.NeedsYou, DATA_CHANGED);
                                    bindings.Update_ViewModel_Today_Next(obj.Next, DATA_CHANGED);
                                    bindings.Update_ViewModel_Today_StatusLine(obj.StatusLine, DATA_CHANGED);
                                    bindings.Update_ViewModel_Today_ShowsRetry(obj.ShowsRetry, DATA_CHANGED);
                                    bindings.Update_ViewModel_Today_BriefingDetail(obj.BriefingDetail, DATA_CHANGED);
                                    bindings.Update_ViewModel_Today_BriefingIsNew(obj.BriefingIsNew, DATA_CHANGED);
                                }
                            } else {
                                switch(propName)
                                {
                                    case "DateLine":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_Today_DateLine(obj.DateLine, DATA_CHANGED);
                                        }

                                        break;
                                    case "Summary":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_Today_Summary(obj.Summary, DATA_CHANGED);
                                        }

                                        break;
                                    case "ShowsSummary":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_Today_ShowsSummary(obj.ShowsSummary, DATA_CHANGED);
                                        }

                                        break;
                                    case "ShowsBriefing":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_Today_ShowsBriefing(obj.ShowsBriefing, DATA_CHANGED);
                                        }

                                        break;
                                    case "ShowsStatus":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_Today_ShowsStatus(obj.ShowsStatus, DATA_CHANGED);
                                        }

                                        break;
                                    case "HasDay":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_Today_HasDay(obj.HasDay, DATA_CHANGED);
                                        }

                                        break;
                                    case "NeedsYou":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_Today_NeedsYou(obj.NeedsYou, DATA_CHANGED);
                                        }

                                        break;
                                    case "Next":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_Today_Next(obj.Next, DATA_CHANGED);
                                        }

                                        break;
                                    case "StatusLine":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_Today_StatusLine(obj.StatusLine, DATA_CHANGED);
                                        }

                                        break;
                                    case "ShowsRetry":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_Today_ShowsRetry(obj.ShowsRetry, DATA_CHANGED);
                                        }

                                        break;
                                    case "BriefingDetail":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_Today_BriefingDetail(obj.BriefingDetail, DATA_CHANGED);
                                        }

                                        break;
                                    case "BriefingIsNew":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_Today_BriefingIsNew(obj.BriefingIsNew, DATA_CHANGED);
                                        }

                                        break;
                                }
                            }
                            bindings.CompleteUpdate(DATA_CHANGED);
                        }
                    }

                    public void UpdateChildListeners_ViewModel_Today(global::Cortex.App.Pages.Home.TodayCardViewModel obj)
                    {
                        if (obj != cache_ViewModel_Today)
                        {
                            if (cache_ViewModel_Today != null)
                            {
                                ((global::System.ComponentModel.INotifyPropertyChanged)cache_ViewModel_Today).PropertyChanged -= PropertyChanged_ViewModel_Today;
                                cache_ViewModel_Today = null;
                            }
                            if(obj != null)
                            {
                                cache_ViewModel_Today = obj;
                                ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_ViewModel_Today;
                            }
                        }
                    }

                    public void PropertyChanged_ViewModel_Today_NeedsYou(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                    {
                        HomeView.HomeView_obj1_Bindings bindings = this.TryGetBindingObject();
                        if(bindings != null)
                        {
                            string propName = e.PropertyName;
                            global::Cortex.App.Pages.Home.TodaySection<global::Cortex.App.Pages.Home.TodayActionRow> obj = sender as global::Cortex.App.Pages.Home.TodaySection<global::Cortex.App.Pages.Home.TodayActionRow>;
                            if(string.IsNullOrEmpty(propName))
                            {
                                // Update all properties
                                if(obj != null)
                                {
                                    bindings.Update_ViewModel_Today_NeedsYou_HasRows(obj.HasRows, DATA_CHANGED);
                                    bindings.Update_ViewModel_Today_NeedsYou_ShowsLine(obj.ShowsLine, DATA_CHANGED);
                                    bindings.Update_ViewModel_Today_NeedsYou_Line(obj.Line, DATA_CHANGED);
                                    bindings.Update_ViewModel_Today_NeedsYou_ActionLabel(obj.ActionLabel, DATA_CHANGED);
                                    bindings.Update_ViewModel_Today_NeedsYou_ShowsAction(obj.ShowsAction, DATA_CHANGED);
                                }
                            } else {
                                switch(propName)
                                {
                                    case "HasRows":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_Today_NeedsYou_HasRows(obj.HasRows, DATA_CHANGED);
                                        }

                                        break;
                                    case "ShowsLine":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_Today_NeedsYou_ShowsLine(obj.ShowsLine, DATA_CHANGED);
                                        }

                                        break;
                                    case "Line":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_Today_NeedsYou_Line(obj.Line, DATA_CHANGED);
                                        }

                                        break;
                                    case "ActionLabel":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_Today_NeedsYou_ActionLabel(obj.ActionLabel, DATA_CHANGED);
                                        }

                                        break;
                                    case "ShowsAction":
                                        if(obj != null)
                                        {
                                            bindings.Update_ViewModel_Today_NeedsYou_ShowsAction(obj.ShowsAction, DATA_CHANGED);
                                        }

                                        break;
                                }
                            }
                            bindings.CompleteUpdate(DATA_CHANGED);
                        }
                    }
                }
            }
        }
    }

#pragma warning restore 1591
