// The XAML compiler's .g.i.cs half of HomeView (its XAML is HomeView.Launchpad.xaml), with the members of its .g.cs half
// that no committed fragment holds.
#pragma warning disable 1591

namespace Cortex.App.Pages.Home
{
    partial class HomeView : global::Microsoft.UI.Xaml.Controls.UserControl
    {
        private global::Microsoft.UI.Xaml.Controls.UserControl Root; 
        private global::Microsoft.UI.Xaml.Controls.Grid SearchBarRow; 
        private global::Microsoft.UI.Xaml.Controls.TextBox SearchBox; 
        private global::Microsoft.UI.Xaml.Controls.Border InspirationDrawer; 
        private global::Microsoft.UI.Xaml.Controls.Border OfflineNudge; 
        private global::Microsoft.UI.Xaml.Controls.Button GuestBanner; 
        private global::Microsoft.UI.Xaml.Controls.Border MeetingUploadPrompt; 
        private global::Cortex.App.Pages.Home.StudioConversationView StudioConversation; 
        private global::Microsoft.UI.Xaml.Controls.ScrollViewer Scroller; 
        private global::Microsoft.UI.Xaml.Controls.StackPanel Column; 
        private global::Microsoft.UI.Xaml.Controls.Grid RebrandHeader; 
        private global::Cortex.App.Theme.EmptyStateView EmptyState; 
        private global::Microsoft.UI.Xaml.Controls.Border StudioEmptyCard; 
        private global::Microsoft.UI.Xaml.Controls.ContentControl StudioEmptyArt; 
        private global::Microsoft.UI.Xaml.Controls.StackPanel Sections; 
        private global::Microsoft.UI.Xaml.Controls.StackPanel SectionList; 
        private global::Microsoft.UI.Xaml.Controls.StackPanel NeedsFolder; 
        private global::Microsoft.UI.Xaml.Controls.StackPanel InspirationSection; 
        private global::Microsoft.UI.Xaml.Controls.TextBlock SuggestionsTitle; 
        private global::Microsoft.UI.Xaml.Controls.Button SeeMoreLink; 
        private global::Microsoft.UI.Xaml.Controls.ScrollViewer InspirationRow; 
        private global::Microsoft.UI.Xaml.Controls.StackPanel RecentSection; 
        private global::Microsoft.UI.Xaml.Controls.Grid RecentHead; 
        private global::Microsoft.UI.Xaml.Controls.TextBlock RecentTitle; 
        private global::Microsoft.UI.Xaml.Controls.Button RecentLink; 
        private global::Microsoft.UI.Xaml.Controls.StackPanel ImproveSection; 
        private global::Microsoft.UI.Xaml.Controls.TextBlock ImproveTitle; 
        private global::Microsoft.UI.Xaml.Controls.StackPanel ListsSection; 
        private global::Microsoft.UI.Xaml.Controls.Grid ListsHead; 
        private global::Microsoft.UI.Xaml.Controls.TextBlock ListsTitle; 
        private global::Microsoft.UI.Xaml.Controls.Button ListsLink; 
        private global::Microsoft.UI.Xaml.Controls.ItemsRepeater ListsRows; 
        private global::Microsoft.UI.Xaml.Controls.StackPanel NotesSection; 
        private global::Microsoft.UI.Xaml.Controls.Grid NotesHead; 
        private global::Microsoft.UI.Xaml.Controls.TextBlock NotesTitle; 
        private global::Microsoft.UI.Xaml.Controls.Button NotesLink; 
        private global::Cortex.App.Controls.AssistantBar AssistantBar; 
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

            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///Pages/Home/HomeView.Launchpad.xaml");
            global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Nested);
        }

        partial void UnloadObject(global::Microsoft.UI.Xaml.DependencyObject unloadableObject);

        private interface IHomeView_Bindings
        {
            void Initialize();
            void Update();
            void StopTracking();
            void DisconnectUnloadedObject(int connectionId);
        }
#pragma warning disable 0169    //  Proactively suppress unused field warning in case Bindings is not used.
        private IHomeView_Bindings Bindings;
#pragma warning restore 0169

        /// <summary>
        /// Connect()
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void Connect(int connectionId, object target)
        {
            switch(connectionId)
            {
            case 22: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.Root = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.UserControl>(target);
                }
                break;
            case 23: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.SearchBarRow = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target);
                }
                break;
            case 24: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.SearchBox = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBox>(target);
                }
                break;
            case 25: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.InspirationDrawer = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Border>(target);
                }
                break;
            case 26: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.OfflineNudge = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Border>(target);
                }
                break;
            case 27: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.GuestBanner = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                }
                break;
            case 28: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.MeetingUploadPrompt = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Border>(target);
                }
                break;
            case 29: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.StudioConversation = global::WinRT.CastExtensions.As<global::Cortex.App.Pages.Home.StudioConversationView>(target);
                }
                break;
            case 30: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.Scroller = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ScrollViewer>(target);
                }
                break;
            case 31: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.Column = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                }
                break;
            case 32: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.RebrandHeader = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target);
                }
                break;
            case 33: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.EmptyState = global::WinRT.CastExtensions.As<global::Cortex.App.Theme.EmptyStateView>(target);
                }
                break;
            case 34: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.StudioEmptyCard = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Border>(target);
                }
                break;
            case 35: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.StudioEmptyArt = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ContentControl>(target);
                }
                break;
            case 36: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.Sections = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                }
                break;
            case 37: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.SectionList = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                }
                break;
            case 38: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.NeedsFolder = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                }
                break;
            case 39: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.InspirationSection = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                }
                break;
            case 40: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.SuggestionsTitle = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                }
                break;
            case 41: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.SeeMoreLink = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                }
                break;
            case 42: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.InspirationRow = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ScrollViewer>(target);
                }
                break;
            case 43: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.RecentSection = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                }
                break;
            case 44: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.RecentHead = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target);
                }
                break;
            case 45: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.RecentTitle = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                }
                break;
            case 46: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.RecentLink = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                }
                break;
            case 47: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.ImproveSection = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                }
                break;
            case 48: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.ImproveTitle = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                }
                break;
            case 49: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.ListsSection = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                }
                break;
            case 50: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.ListsHead = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target);
                }
                break;
            case 51: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.ListsTitle = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                }
                break;
            case 52: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.ListsLink = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                }
                break;
            case 53: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.ListsRows = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsRepeater>(target);
                }
                break;
            case 54: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.NotesSection = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                }
                break;
            case 55: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.NotesHead = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target);
                }
                break;
            case 56: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.NotesTitle = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                }
                break;
            case 57: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.NotesLink = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                }
                break;
            case 58: // Pages\Home\HomeView.Launchpad.xaml
                {
                    this.AssistantBar = global::WinRT.CastExtensions.As<global::Cortex.App.Controls.AssistantBar>(target);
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
            case 1: // Pages\Home\HomeView.Launchpad.xaml
                {
                    global::Microsoft.UI.Xaml.Controls.UserControl element1 = (global::Microsoft.UI.Xaml.Controls.UserControl)target;
                    HomeView_obj1_Bindings bindings = new HomeView_obj1_Bindings();
                    returnValue = bindings;
                    bindings.SetDataRoot(this);
                    this.Bindings = bindings;
                    element1.Loading += bindings.Loading;
                }
                break;
            case 3: // Pages\Home\HomeView.Launchpad.xaml
                {
                    global::Microsoft.UI.Xaml.Controls.Button element3 = (global::Microsoft.UI.Xaml.Controls.Button)target;
                    HomeView_obj3_Bindings bindings = new HomeView_obj3_Bindings();
                    returnValue = bindings;
                    bindings.SetDataRoot(element3.DataContext);
                    element3.DataContextChanged += bindings.DataContextChangedHandler;
                    global::Microsoft.UI.Xaml.DataTemplate.SetExtensionInstance(element3, bindings);
                    global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.SetDataTemplateComponent(element3, bindings);
                }
                break;
            case 5: // Pages\Home\HomeView.Launchpad.xaml
                {
                    global::Microsoft.UI.Xaml.Controls.Border element5 = (global::Microsoft.UI.Xaml.Controls.Border)target;
                    HomeView_obj5_Bindings bindings = new HomeView_obj5_Bindings();
                    returnValue = bindings;
                    bindings.SetDataRoot(element5.DataContext);
                    element5.DataContextChanged += bindings.DataContextChangedHandler;
                    global::Microsoft.UI.Xaml.DataTemplate.SetExtensionInstance(element5, bindings);
                    global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.SetDataTemplateComponent(element5, bindings);
                }
                break;
            case 11: // Pages\Home\HomeView.Launchpad.xaml
                {
                    global::Microsoft.UI.Xaml.Controls.Grid element11 = (global::Microsoft.UI.Xaml.Controls.Grid)target;
                    HomeView_obj11_Bindings bindings = new HomeView_obj11_Bindings();
                    returnValue = bindings;
                    bindings.SetDataRoot(element11.DataContext);
                    element11.DataContextChanged += bindings.DataContextChangedHandler;
                    global::Microsoft.UI.Xaml.DataTemplate.SetExtensionInstance(element11, bindings);
                    global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.SetDataTemplateComponent(element11, bindings);
                }
                break;
            case 19: // Pages\Home\HomeView.Launchpad.xaml
                {
                    global::Microsoft.UI.Xaml.Controls.StackPanel element19 = (global::Microsoft.UI.Xaml.Controls.StackPanel)target;
                    HomeView_obj19_Bindings bindings = new HomeView_obj19_Bindings();
                    returnValue = bindings;
                    bindings.SetDataRoot(element19.DataContext);
                    element19.DataContextChanged += bindings.DataContextChangedHandler;
                    global::Microsoft.UI.Xaml.DataTemplate.SetExtensionInstance(element19, bindings);
                    global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.SetDataTemplateComponent(element19, bindings);
                }
                break;
            }
            return returnValue;
        }

        partial class HomeView_obj1_Bindings
        {
            private global::Cortex.App.Pages.Home.HomeView dataRoot;
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            private global::Microsoft.UI.Xaml.Controls.Grid obj2;
            private global::Microsoft.UI.Xaml.Controls.Button obj75;
            private global::Microsoft.UI.Xaml.Controls.ItemsControl obj78;
            private global::Microsoft.UI.Xaml.Controls.Border obj79;
            private global::Microsoft.UI.Xaml.Controls.ItemsControl obj80;
            private global::Cortex.App.Theme.EmptyStateView obj81;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj82;
            private global::Microsoft.UI.Xaml.Controls.ItemsRepeater obj83;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj84;
            private global::Microsoft.UI.Xaml.Controls.Button obj85;
            private global::Microsoft.UI.Xaml.Controls.ItemsRepeater obj86;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj87;
            private global::Microsoft.UI.Xaml.Controls.ItemsRepeater obj88;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj89;
            private global::Microsoft.UI.Xaml.Controls.Button obj90;
            private global::Microsoft.UI.Xaml.Controls.ItemsRepeater obj91;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj92;
            private global::Microsoft.UI.Xaml.Controls.Button obj93;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj94;
            private global::Microsoft.UI.Xaml.Controls.ItemsControl obj95;
            private global::Microsoft.UI.Xaml.Controls.Button obj96;
            private global::Microsoft.UI.Xaml.Controls.Grid obj97;
            private global::Microsoft.UI.Xaml.Controls.Border obj98;
            private global::Microsoft.UI.Xaml.Controls.Border obj99;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj100;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj101;
            private global::Microsoft.UI.Xaml.Controls.Grid obj102;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj103;
            private global::Microsoft.UI.Xaml.Controls.StackPanel obj104;
            private global::Microsoft.UI.Xaml.Controls.ItemsControl obj106;
            private global::Microsoft.UI.Xaml.Controls.Grid obj107;
            private global::Microsoft.UI.Xaml.Controls.Button obj108;
            private global::Microsoft.UI.Xaml.Controls.Button obj109;
            private global::Microsoft.UI.Xaml.Controls.Button obj110;
            private global::Microsoft.UI.Xaml.Controls.Button obj111;
            private global::Microsoft.UI.Xaml.Controls.Button obj112;
            private global::Microsoft.UI.Xaml.Controls.Button obj115;
            private global::Microsoft.UI.Xaml.Controls.Button obj122;

            private global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate> PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();

            private HomeView_obj1_BindingsTracking bindingsTracking;

            public HomeView_obj1_Bindings()
            {
                this.bindingsTracking = new HomeView_obj1_BindingsTracking(this);
            }

            private delegate void InvokeFunctionDelegate(int phase);

            // IComponentConnector
            public void Connect(int connectionId, global::System.Object target)
            {
                switch(connectionId)
                {
                    case 2: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj2 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target);
                        break;
                    case 73: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj73 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Border>(target);
                        break;
                    case 74: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj74 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Border>(target);
                        break;
                    case 75: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj75 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 76: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj76 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                        break;
                    case 77: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj77 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                        break;
                    case 78: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj78 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsControl>(target);
                        break;
                    case 79: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj79 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Border>(target);
                        break;
                    case 80: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj80 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsControl>(target);
                        break;
                    case 81: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj81 = global::WinRT.CastExtensions.As<global::Cortex.App.Theme.EmptyStateView>(target);
                        break;
                    case 82: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj82 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                        break;
                    case 83: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj83 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsRepeater>(target);
                        break;
                    case 84: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj84 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                        break;
                    case 85: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj85 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 86: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj86 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsRepeater>(target);
                        break;
                    case 87: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj87 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                        break;
                    case 88: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj88 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsRepeater>(target);
                        break;
                    case 89: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj89 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                        break;
                    case 90: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj90 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 91: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj91 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsRepeater>(target);
                        break;
                    case 92: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj92 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                        break;
                    case 93: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj93 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 94: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj94 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 95: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj95 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsControl>(target);
                        break;
                    case 96: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj96 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 97: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj97 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target);
                        break;
                    case 98: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj98 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Border>(target);
                        break;
                    case 99: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj99 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Border>(target);
                        break;
                    case 100: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj100 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 101: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj101 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 102: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj102 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target);
                        break;
                    case 103: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj103 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                        break;
                    case 104: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj104 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target);
                        break;
                    case 106: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj106 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsControl>(target);
                        break;
                    case 107: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj107 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target);
                        break;
                    case 108: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj108 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 109: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj109 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 110: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj110 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 111: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj111 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 112: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj112 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 113: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj113 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 114: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj114 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsControl>(target);
                        break;
                    case 115: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj115 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 120: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj120 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 121: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj121 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 122: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj122 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 123: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj123 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 124: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj124 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 125: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj125 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 144: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj144 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsControl>(target);
                        break;
                    case 145: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj145 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target);
                        break;
                    case 146: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj146 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 147: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj147 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 148: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj148 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 149: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj149 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 150: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj150 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 151: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj151 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 152: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj152 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 153: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj153 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 154: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj154 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 155: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj155 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 156: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj156 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    default:
                        break;
                }
            }

            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, global::System.Object target)
            {
                return null;
            }

            public void Loading(global::Microsoft.UI.Xaml.FrameworkElement src, global::System.Object data)
            {
                this.Initialize();
            }

            // IHomeView_Bindings
            public void Initialize()
            {
                if (!this.initialized)
                {
                    this.Update();
                }
            }

            public void Update()
            {
                this.Update_(this.dataRoot, NOT_PHASED);
                this.initialized = true;
            }

            public void StopTracking()
            {
                this.bindingsTracking.ReleaseAllListeners();
                this.initialized = false;
            }

            public void DisconnectUnloadedObject(int connectionId)
            {
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }

            public bool SetDataRoot(global::System.Object newDataRoot)
            {
                this.bindingsTracking.ReleaseAllListeners();
                if (newDataRoot != null)
                {
                    this.dataRoot = global::WinRT.CastExtensions.As<global::Cortex.App.Pages.Home.HomeView>(newDataRoot);
                    return true;
                }
                return false;
            }

            private void CompleteUpdate(int phase)
            {
                var rePendingFunctionBindings = this.PendingFunctionBindings;
                this.PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();
                foreach (InvokeFunctionDelegate functionBinding in rePendingFunctionBindings.Values)
                    functionBinding(phase);
            }

            // Update_
            private void Update_(global::Cortex.App.Pages.Home.HomeView obj, int phase)
            {
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel(obj.ViewModel, phase);
                        this.Update_Rail(obj.Rail, phase);
                    }
                }
                this.Update_Cortex_App_Pages_Home_TodayText_Retry("Retry", phase);
                this.Update_Cortex_App_Pages_Home_TodayText_View("View", phase);
                this.Update_Cortex_App_Pages_Home_TodayText_Briefing("Briefing", phase);
                this.Update_Cortex_App_Pages_Home_TodayText_New("New", phase);
                this.Update_Cortex_App_Shared_Glyphs_Bolt("\uE945", phase);
                this.CompleteUpdate(phase);
            }
            private void Update_ViewModel(global::Cortex.App.Pages.Home.HomeViewModel obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_ViewModel(obj);
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_ClosePoolCommand(obj.ClosePoolCommand, phase);
                        this.Update_ViewModel_StartCallCommand(obj.StartCallCommand, phase);
                        this.Update_ViewModel_RecordMeetingCommand(obj.RecordMeetingCommand, phase);
                        this.Update_ViewModel_ConfirmDeleteCommand(obj.ConfirmDeleteCommand, phase);
                        this.Update_ViewModel_CancelDeleteCommand(obj.CancelDeleteCommand, phase);
                        this.Update_ViewModel_OpenBriefingCommand(obj.OpenBriefingCommand, phase);
                        this.Update_ViewModel_ConnectAppsCommand(obj.ConnectAppsCommand, phase);
                        this.Update_ViewModel_DismissConnectNudgeCommand(obj.DismissConnectNudgeCommand, phase);
                    }
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_IsPoolOpen(obj.IsPoolOpen, phase);
                        this.Update_ViewModel_IsConfirmingDelete(obj.IsConfirmingDelete, phase);
                        this.Update_ViewModel_SuggestionPool(obj.SuggestionPool, phase);
                        this.Update_ViewModel_MeetingUploadPrompt(obj.MeetingUploadPrompt, phase);
                        this.Update_ViewModel_OfflineNudge(obj.OfflineNudge, phase);
                        this.Update_ViewModel_ShowsGuestBanner(obj.ShowsGuestBanner, phase);
                        this.Update_ViewModel_StudioSections(obj.StudioSections, phase);
                        this.Update_ViewModel_Suggestions(obj.Suggestions, phase);
                        this.Update_ViewModel_ShowsEmptyState(obj.ShowsEmptyState, phase);
                        this.Update_ViewModel_Recent(obj.Recent, phase);
                        this.Update_ViewModel_Improve(obj.Improve, phase);
                        this.Update_ViewModel_Lists(obj.Lists, phase);
                        this.Update_ViewModel_Notes(obj.Notes, phase);
                        this.Update_ViewModel_ShowsRecordMeeting(obj.ShowsRecordMeeting, phase);
                        this.Update_ViewModel_ShowsToday(obj.ShowsToday, phase);
                        this.Update_ViewModel_ShowsConnectNudge(obj.ShowsConnectNudge, phase);
                        this.Update_ViewModel_Today(obj.Today, phase);
                    }
                }
                else
                {
                    this.UpdateFallback_ViewModel(phase);
                }
            }
            private void Update_Rail(global::Cortex.App.Shell.ShellRail obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_Rail(obj);
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        this.Update_Rail_Padding(obj.Padding, phase);
                    }
                }
            }
            private void Update_Rail_Padding(global::Microsoft.UI.Xaml.Thickness obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_FrameworkElement_Margin(obj2, obj);
                }
            }
            private void Update_ViewModel_ClosePoolCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj108, obj, null);
                }
            }
            private void Update_ViewModel_StartCallCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj109, obj, null);
                }
            }
            private void Update_ViewModel_RecordMeetingCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj96, obj, null);
                }
            }
            private void Update_ViewModel_ConfirmDeleteCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj110, obj, null);
                }
            }
            private void Update_ViewModel_CancelDeleteCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj111, obj, null);
                }
            }
            private void Update_ViewModel_ConnectAppsCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj112, obj, null);
                }
            }
            private void Update_ViewModel_DismissConnectNudgeCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj115, obj, null);
                }
            }
            private void Update_ViewModel_IsPoolOpen(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_IsPoolOpen_Cast_IsPoolOpen_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_IsPoolOpen_Cast_IsPoolOpen_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj79, obj);
                }
            }
            private void Update_ViewModel_IsConfirmingDelete(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_IsConfirmingDelete_Cast_IsConfirmingDelete_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_IsConfirmingDelete_Cast_IsConfirmingDelete_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj97, obj);
                }
            }
            private void Update_ViewModel_SuggestionPool(global::System.Collections.Generic.IReadOnlyList<global::Cortex.App.Pages.Home.SuggestionRow> obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj80, obj, null);
                }
            }
            private void Update_ViewModel_MeetingUploadPrompt(global::Cortex.App.Settings.LocalMeetingUploadPromptViewModel obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_ViewModel_MeetingUploadPrompt(obj);
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_MeetingUploadPrompt_IsVisible(obj.IsVisible, phase);
                        this.Update_ViewModel_MeetingUploadPrompt_Text(obj.Text, phase);
                        this.Update_ViewModel_MeetingUploadPrompt_KeepLabel(obj.KeepLabel, phase);
                        this.Update_ViewModel_MeetingUploadPrompt_KeepCommand(obj.KeepCommand, phase);
                        this.Update_ViewModel_MeetingUploadPrompt_UploadLabel(obj.UploadLabel, phase);
                        this.Update_ViewModel_MeetingUploadPrompt_UploadCommand(obj.UploadCommand, phase);
                    }
                }
                else
                {
                    this.UpdateFallback_ViewModel_MeetingUploadPrompt(phase);
                }
            }
            private void Update_ViewModel_MeetingUploadPrompt_IsVisible(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_MeetingUploadPrompt_IsVisible_Cast_IsVisible_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_MeetingUploadPrompt_IsVisible_Cast_IsVisible_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj73, obj);
                }
            }
            private void Update_ViewModel_MeetingUploadPrompt_Text(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj73, obj, null);
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj123, obj, null);
                }
            }
            private void Update_ViewModel_MeetingUploadPrompt_KeepLabel(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj124, obj, null);
                }
            }
            private void Update_ViewModel_MeetingUploadPrompt_KeepCommand(global::System.Windows.Input.ICommand obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj124, obj, null);
                }
            }
            private void Update_ViewModel_MeetingUploadPrompt_UploadLabel(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj125, obj, null);
                }
            }
            private void Update_ViewModel_MeetingUploadPrompt_UploadCommand(global::System.Windows.Input.ICommand obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj125, obj, null);
                }
            }
            private void Update_ViewModel_OfflineNudge(global::Cortex.App.Settings.OfflineNudgeViewModel obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_ViewModel_OfflineNudge(obj);
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_OfflineNudge_IsVisible(obj.IsVisible, phase);
                        this.Update_ViewModel_OfflineNudge_Text(obj.Text, phase);
                        this.Update_ViewModel_OfflineNudge_ActionLabel(obj.ActionLabel, phase);
                        this.Update_ViewModel_OfflineNudge_WorkOfflineCommand(obj.WorkOfflineCommand, phase);
                        this.Update_ViewModel_OfflineNudge_DismissCommand(obj.DismissCommand, phase);
                    }
                }
                else
                {
                    this.UpdateFallback_ViewModel_OfflineNudge(phase);
                }
            }
            private void Update_ViewModel_OfflineNudge_IsVisible(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_OfflineNudge_IsVisible_Cast_IsVisible_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_OfflineNudge_IsVisible_Cast_IsVisible_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj74, obj);
                }
            }
            private void Update_ViewModel_OfflineNudge_Text(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj74, obj, null);
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj120, obj, null);
                }
            }
            private void Update_ViewModel_OfflineNudge_ActionLabel(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj121, obj, null);
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj121, obj, null);
                }
            }
            private void Update_ViewModel_OfflineNudge_WorkOfflineCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj121, obj, null);
                }
            }
            private void Update_ViewModel_OfflineNudge_DismissCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj122, obj, null);
                }
            }
            private void Update_ViewModel_ShowsGuestBanner(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_ShowsGuestBanner_Cast_ShowsGuestBanner_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_ShowsGuestBanner_Cast_ShowsGuestBanner_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj75, obj);
                }
            }
            private void Update_ViewModel_StudioSections(global::Cortex.App.Pages.Home.StudioHomeSectionsViewModel obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_ViewModel_StudioSections(obj);
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_StudioSections_ShowsNeedsYou(obj.ShowsNeedsYou, phase);
                        this.Update_ViewModel_StudioSections_HasPrompts(obj.HasPrompts, phase);
                        this.Update_ViewModel_StudioSections_Prompts(obj.Prompts, phase);
                        this.Update_ViewModel_StudioSections_ShowsReady(obj.ShowsReady, phase);
                        this.Update_ViewModel_StudioSections_HasNeedsYou(obj.HasNeedsYou, phase);
                        this.Update_ViewModel_StudioSections_NeedsYou(obj.NeedsYou, phase);
                    }
                }
                else
                {
                    this.UpdateFallback_ViewModel_StudioSections(phase);
                }
            }
            private void Update_ViewModel_StudioSections_ShowsNeedsYou(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_StudioSections_ShowsNeedsYou_Cast_ShowsNeedsYou_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_StudioSections_ShowsNeedsYou_Cast_ShowsNeedsYou_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj76, obj);
                }
            }
            private void Update_ViewModel_StudioSections_HasPrompts(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_StudioSections_HasPrompts_Cast_HasPrompts_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_StudioSections_HasPrompts_Cast_HasPrompts_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj77, obj);
                }
            }
            private void Update_ViewModel_StudioSections_Prompts(global::System.Collections.Generic.IReadOnlyList<global::Cortex.App.Pages.Home.StudioPromptChip> obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj78, obj, null);
                }
            }
            private void Update_ViewModel_StudioSections_ShowsReady(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_StudioSections_ShowsReady_Cast_ShowsReady_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_StudioSections_ShowsReady_Cast_ShowsReady_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj113, obj);
                }
            }
            private void Update_ViewModel_StudioSections_HasNeedsYou(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_StudioSections_HasNeedsYou_Cast_HasNeedsYou_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_StudioSections_HasNeedsYou_Cast_HasNeedsYou_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj114, obj);
                }
            }
            private void Update_ViewModel_StudioSections_NeedsYou(global::System.Collections.Generic.IReadOnlyList<global::Cortex.App.Pages.Home.StudioNeedsYouCard> obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj114, obj, null);
                }
            }
            private void Update_ViewModel_Suggestions(global::Cortex.App.Pages.Home.HomeSectionViewModel<global::Cortex.App.Pages.Home.SuggestionRow> obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_ViewModel_Suggestions(obj);
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_Suggestions_Rows(obj.Rows, phase);
                    }
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_Suggestions_IsVisible(obj.IsVisible, phase);
                    }
                }
            }
            private void Update_ViewModel_Suggestions_Rows(global::System.Collections.ObjectModel.ObservableCollection<global::Cortex.App.Pages.Home.SuggestionRow> obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsRepeater_ItemsSource(obj83, obj, null);
                }
            }
            private void Update_ViewModel_Suggestions_IsVisible(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_Suggestions_IsVisible_Cast_IsVisible_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_Suggestions_IsVisible_Cast_IsVisible_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj82, obj);
                }
            }
            private void Update_ViewModel_Recent(global::Cortex.App.Pages.Home.HomeSectionViewModel<global::Cortex.App.Pages.Home.CallRow> obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_ViewModel_Recent(obj);
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_Recent_Rows(obj.Rows, phase);
                        this.Update_ViewModel_Recent_SeeAllCommand(obj.SeeAllCommand, phase);
                    }
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_Recent_IsVisible(obj.IsVisible, phase);
                        this.Update_ViewModel_Recent_ShowsSeeAll(obj.ShowsSeeAll, phase);
                    }
                }
            }
            private void Update_ViewModel_Recent_Rows(global::System.Collections.ObjectModel.ObservableCollection<global::Cortex.App.Pages.Home.CallRow> obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsRepeater_ItemsSource(obj86, obj, null);
                }
            }
            private void Update_ViewModel_Recent_SeeAllCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj85, obj, null);
                }
            }
            private void Update_ViewModel_Recent_ShowsSeeAll(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_Recent_ShowsSeeAll_Cast_ShowsSeeAll_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_Recent_ShowsSeeAll_Cast_ShowsSeeAll_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj85, obj);
                }
            }
            private void Update_ViewModel_Recent_IsVisible(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_Recent_IsVisible_Cast_IsVisible_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_Recent_IsVisible_Cast_IsVisible_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj84, obj);
                }
            }
            private void Update_ViewModel_Improve(global::Cortex.App.Pages.Home.HomeSectionViewModel<global::Cortex.App.Pages.Home.ImproveCard> obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_ViewModel_Improve(obj);
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_Improve_Rows(obj.Rows, phase);
                    }
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_Improve_IsVisible(obj.IsVisible, phase);
                    }
                }
            }
            private void Update_ViewModel_Improve_Rows(global::System.Collections.ObjectModel.ObservableCollection<global::Cortex.App.Pages.Home.ImproveCard> obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsRepeater_ItemsSource(obj88, obj, null);
                }
            }
            private void Update_ViewModel_Improve_IsVisible(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_Improve_IsVisible_Cast_IsVisible_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_Improve_IsVisible_Cast_IsVisible_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj87, obj);
                }
            }
            private void Update_ViewModel_Lists(global::Cortex.App.Pages.Home.HomeSectionViewModel<global::Cortex.App.Pages.Home.ListRow> obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_ViewModel_Lists(obj);
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_Lists_Rows(obj.Rows, phase);
                        this.Update_ViewModel_Lists_SeeAllCommand(obj.SeeAllCommand, phase);
                    }
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_Lists_IsVisible(obj.IsVisible, phase);
                        this.Update_ViewModel_Lists_ShowsSeeAll(obj.ShowsSeeAll, phase);
                    }
                }
            }
            private void Update_ViewModel_Lists_Rows(global::System.Collections.ObjectModel.ObservableCollection<global::Cortex.App.Pages.Home.ListRow> obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsRepeater_ItemsSource(obj91, obj, null);
                }
            }
            private void Update_ViewModel_Lists_SeeAllCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj90, obj, null);
                }
            }
            private void Update_ViewModel_Lists_ShowsSeeAll(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_Lists_ShowsSeeAll_Cast_ShowsSeeAll_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_Lists_ShowsSeeAll_Cast_ShowsSeeAll_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj90, obj);
                }
            }
            private void Update_ViewModel_Lists_IsVisible(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_Lists_IsVisible_Cast_IsVisible_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_Lists_IsVisible_Cast_IsVisible_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj89, obj);
                }
            }
            private void Update_ViewModel_Notes(global::Cortex.App.Pages.Home.HomeSectionViewModel<global::Cortex.App.Pages.Home.NoteRow> obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_ViewModel_Notes(obj);
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_Notes_Rows(obj.Rows, phase);
                        this.Update_ViewModel_Notes_SeeAllCommand(obj.SeeAllCommand, phase);
                    }
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_Notes_IsVisible(obj.IsVisible, phase);
                        this.Update_ViewModel_Notes_ShowsSeeAll(obj.ShowsSeeAll, phase);
                        this.Update_ViewModel_Notes_IsEmpty(obj.IsEmpty, phase);
                    }
                }
            }
            private void Update_ViewModel_Notes_Rows(global::System.Collections.ObjectModel.ObservableCollection<global::Cortex.App.Pages.Home.NoteRow> obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj95, obj, null);
                }
            }
            private void Update_ViewModel_Notes_SeeAllCommand(global::Cortex.App.Shared.RelayCommand obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj93, obj, null);
                }
            }
            private void Update_ViewModel_Notes_ShowsSeeAll(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_Notes_ShowsSeeAll_Cast_ShowsSeeAll_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_Notes_ShowsSeeAll_Cast_ShowsSeeAll_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj93, obj);
                }
            }
            private void Update_ViewModel_Notes_IsVisible(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    this.PendingFunctionBindings["Cortex_App_Pages_Home_HomeView_M_NotesShown"] = new InvokeFunctionDelegate(this.Invoke_Cortex_App_Pages_Home_HomeView_M_NotesShown);
                }
            }
            private void Update_ViewModel_Notes_IsEmpty(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj94, obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed);
                    this.PendingFunctionBindings["Cortex_App_Pages_Home_HomeView_M_NotesShown"] = new InvokeFunctionDelegate(this.Invoke_Cortex_App_Pages_Home_HomeView_M_NotesShown);
                }
            }
            private void Invoke_Cortex_App_Pages_Home_HomeView_M_NotesShown(int phase)
            {
                if (this.dataRoot?.ViewModel?.Notes is not { } notes)
                    return;
                global::Microsoft.UI.Xaml.Visibility value = global::Cortex.App.Pages.Home.HomeView.NotesShown(notes.IsVisible, notes.IsEmpty);
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj92, value);
                }
            }
            private void Update_ViewModel_ShowsEmptyState(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_ShowsEmptyState_Cast_ShowsEmptyState_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_ShowsEmptyState_Cast_ShowsEmptyState_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj81, obj);
                }
            }
            private void Update_ViewModel_ShowsRecordMeeting(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_ShowsRecordMeeting_Cast_ShowsRecordMeeting_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_ShowsRecordMeeting_Cast_ShowsRecordMeeting_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj96, obj);
                }
            }
            private void Update_ViewModel_ShowsToday(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_ShowsToday_Cast_ShowsToday_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_ShowsToday_Cast_ShowsToday_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj98, obj);
                }
            }
            private void Update_ViewModel_ShowsConnectNudge(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_ShowsConnectNudge_Cast_ShowsConnectNudge_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_ShowsConnectNudge_Cast_ShowsConnectNudge_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj99, obj);
                }
            }
            private void Update_ViewModel_Today(global::Cortex.App.Pages.Home.TodayCardViewModel obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_ViewModel_Today(obj);
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_Today_RetryCommand(obj.RetryCommand, phase);
                    }
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_Today_DateLine(obj.DateLine, phase);
                        this.Update_ViewModel_Today_Summary(obj.Summary, phase);
                        this.Update_ViewModel_Today_ShowsSummary(obj.ShowsSummary, phase);
                        this.Update_ViewModel_Today_ShowsBriefing(obj.ShowsBriefing, phase);
                        this.Update_ViewModel_Today_ShowsStatus(obj.ShowsStatus, phase);
                        this.Update_ViewModel_Today_HasDay(obj.HasDay, phase);
                        this.Update_ViewModel_Today_NeedsYou(obj.NeedsYou, phase);
                        this.Update_ViewModel_Today_Next(obj.Next, phase);
                        this.Update_ViewModel_Today_StatusLine(obj.StatusLine, phase);
                        this.Update_ViewModel_Today_ShowsRetry(obj.ShowsRetry, phase);
                        this.Update_ViewModel_Today_BriefingDetail(obj.BriefingDetail, phase);
                        this.Update_ViewModel_Today_BriefingIsNew(obj.BriefingIsNew, phase);
                    }
                }
            }
            private void Update_ViewModel_Today_DateLine(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj100, obj, null);
                }
            }
            private void Update_ViewModel_Today_Summary(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj101, obj, null);
                }
            }
            private void Update_ViewModel_Today_ShowsSummary(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_Today_ShowsSummary_Cast_ShowsSummary_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_Today_ShowsSummary_Cast_ShowsSummary_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj101, obj);
                }
            }
            private void Update_ViewModel_Today_ShowsBriefing(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_Today_ShowsBriefing_Cast_ShowsBriefing_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_Today_ShowsBriefing_Cast_ShowsBriefing_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj102, obj);
                }
            }
            private void Update_ViewModel_Today_ShowsStatus(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_Today_ShowsStatus_Cast_ShowsStatus_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_Today_ShowsStatus_Cast_ShowsStatus_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj103, obj);
                }
            }
            private void Update_ViewModel_Today_HasDay(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_Today_HasDay_Cast_HasDay_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_Today_HasDay_Cast_HasDay_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj104, obj);
                }
            }
            private void Update_ViewModel_Today_NeedsYou(global::Cortex.App.Pages.Home.TodaySection<global::Cortex.App.Pages.Home.TodayActionRow> obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_ViewModel_Today_NeedsYou(obj);
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_Today_NeedsYou_Rows(obj.Rows, phase);
                        this.Update_ViewModel_Today_NeedsYou_ActionCommand(obj.ActionCommand, phase);
                    }
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_Today_NeedsYou_HasRows(obj.HasRows, phase);
                        this.Update_ViewModel_Today_NeedsYou_ShowsLine(obj.ShowsLine, phase);
                        this.Update_ViewModel_Today_NeedsYou_Line(obj.Line, phase);
                        this.Update_ViewModel_Today_NeedsYou_ActionLabel(obj.ActionLabel, phase);
                        this.Update_ViewModel_Today_NeedsYou_ShowsAction(obj.ShowsAction, phase);
                    }
                }
            }
            private void Update_ViewModel_Today_NeedsYou_Rows(global::System.Collections.ObjectModel.ObservableCollection<global::Cortex.App.Pages.Home.TodayActionRow> obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj106, obj, null);
                }
            }
            private void Update_ViewModel_Today_Next(global::Cortex.App.Pages.Home.TodaySection<global::Cortex.App.Pages.Home.TodayNextRow> obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_ViewModel_Today_Next(obj);
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_Today_Next_Rows(obj.Rows, phase);
                        this.Update_ViewModel_Today_Next_ActionCommand(obj.ActionCommand, phase);
                    }
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_Today_Next_HasRows(obj.HasRows, phase);
                        this.Update_ViewModel_Today_Next_ShowsLine(obj.ShowsLine, phase);
                        this.Update_ViewModel_Today_Next_Line(obj.Line, phase);
                        this.Update_ViewModel_Today_Next_ActionLabel(obj.ActionLabel, phase);
                        this.Update_ViewModel_Today_Next_ShowsAction(obj.ShowsAction, phase);
                    }
                }
            }
            private void Update_ViewModel_Today_Next_Rows(global::System.Collections.ObjectModel.ObservableCollection<global::Cortex.App.Pages.Home.TodayNextRow> obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj144, obj, null);
                }
            }
            private void Update_ViewModel_Today_Next_HasRows(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_Today_Next_HasRows_Cast_HasRows_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_Today_NeedsYou_HasRows(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_Today_NeedsYou_HasRows_Cast_HasRows_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_Today_NeedsYou_HasRows_Cast_HasRows_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj106, obj);
                }
            }
            private void Update_ViewModel_Today_NeedsYou_ShowsLine(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_ViewModel_Today_NeedsYou_ShowsLine_Cast_ShowsLine_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ViewModel_Today_NeedsYou_ShowsLine_Cast_ShowsLine_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj107, obj);
                }
            }
        }

        partial class HomeView_obj1_Bindings
        {
            partial class HomeView_obj1_BindingsTracking
            {
                public void UpdateChildListeners_ViewModel_Today_NeedsYou(global::Cortex.App.Pages.Home.TodaySection<global::Cortex.App.Pages.Home.TodayActionRow> obj)
                {
                    if (obj != cache_ViewModel_Today_NeedsYou)
                    {
                        if (cache_ViewModel_Today_NeedsYou != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)cache_ViewModel_Today_NeedsYou).PropertyChanged -= PropertyChanged_ViewModel_Today_NeedsYou;
                            cache_ViewModel_Today_NeedsYou = null;
                        }
                        if (obj != null)
                        {
                            cache_ViewModel_Today_NeedsYou = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_ViewModel_Today_NeedsYou;
                        }
                    }
                }

                public void PropertyChanged_ViewModel_Today_Next(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    HomeView.HomeView_obj1_Bindings bindings = this.TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        global::Cortex.App.Pages.Home.TodaySection<global::Cortex.App.Pages.Home.TodayNextRow> obj = sender as global::Cortex.App.Pages.Home.TodaySection<global::Cortex.App.Pages.Home.TodayNextRow>;
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (obj != null)
                            {
                                bindings.Update_ViewModel_Today_Next_HasRows(obj.HasRows, DATA_CHANGED);
                                bindings.Update_ViewModel_Today_Next_ShowsLine(obj.ShowsLine, DATA_CHANGED);
                                bindings.Update_ViewModel_Today_Next_Line(obj.Line, DATA_CHANGED);
                                bindings.Update_ViewModel_Today_Next_ActionLabel(obj.ActionLabel, DATA_CHANGED);
                                bindings.Update_ViewModel_Today_Next_ShowsAction(obj.ShowsAction, DATA_CHANGED);
                            }
                        }
                        else
                        {
                            switch (propName)
                            {
                                case "HasRows":
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_Today_Next_HasRows(obj.HasRows, DATA_CHANGED);
                                    }
                                    break;
                                case "ShowsLine":
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_Today_Next_ShowsLine(obj.ShowsLine, DATA_CHANGED);
                                    }
                                    break;
                                case "Line":
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_Today_Next_Line(obj.Line, DATA_CHANGED);
                                    }
                                    break;
                                case "ActionLabel":
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_Today_Next_ActionLabel(obj.ActionLabel, DATA_CHANGED);
                                    }
                                    break;
                                case "ShowsAction":
                                    if (obj != null)
                                    {
                                        bindings.Update_ViewModel_Today_Next_ShowsAction(obj.ShowsAction, DATA_CHANGED);
                                    }
                                    break;
                            }
                        }
                        bindings.CompleteUpdate(DATA_CHANGED);
                    }
                }

                public void UpdateChildListeners_ViewModel_Today_Next(global::Cortex.App.Pages.Home.TodaySection<global::Cortex.App.Pages.Home.TodayNextRow> obj)
                {
                    if (obj != cache_ViewModel_Today_Next)
                    {
                        if (cache_ViewModel_Today_Next != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)cache_ViewModel_Today_Next).PropertyChanged -= PropertyChanged_ViewModel_Today_Next;
                            cache_ViewModel_Today_Next = null;
                        }
                        if (obj != null)
                        {
                            cache_ViewModel_Today_Next = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_ViewModel_Today_Next;
                        }
                    }
                }
            }
        }

        partial class HomeView_obj3_Bindings
        {
            private global::Cortex.App.Pages.Home.StudioPromptChip dataRoot;
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private bool removedDataContextHandler = false;

            // IComponentConnector
            public void Connect(int connectionId, global::System.Object target)
            {
                switch(connectionId)
                {
                    case 3: // Pages\Home\HomeView.Launchpad.xaml
                        this.obj3 = new global::System.WeakReference(global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target));
                        break;
                    default:
                        break;
                }
            }

            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, global::System.Object target)
            {
                return null;
            }

            public void DataContextChangedHandler(global::Microsoft.UI.Xaml.FrameworkElement sender, global::Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            {
                if (this.SetDataRoot(args.NewValue))
                {
                    this.Update();
                }
            }

            // IDataTemplateExtension
            public bool ProcessBinding(uint phase)
            {
                throw new global::System.NotImplementedException();
            }

            public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
            {
                int nextPhase = -1;
                this.ProcessBindings(args.Item, args.ItemIndex, (int)args.Phase, out nextPhase);
                return nextPhase;
            }

            public void ResetTemplate()
            {
                this.Recycle();
            }

            // IDataTemplateComponent
            public void ProcessBindings(global::System.Object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                if (phase == 0)
                {
                    nextPhase = -1;
                    this.SetDataRoot(item);
                    if (!this.removedDataContextHandler)
                    {
                        this.removedDataContextHandler = true;
                        global::Microsoft.UI.Xaml.Controls.Button element3 = this.obj3.Target as global::Microsoft.UI.Xaml.Controls.Button;
                        if (element3 != null)
                        {
                            element3.DataContextChanged -= this.DataContextChangedHandler;
                        }
                    }
                    this.initialized = true;
                }
                this.Update_(global::WinRT.CastExtensions.As<global::Cortex.App.Pages.Home.StudioPromptChip>(item), 1 << phase);
            }

            public void Recycle()
            {
            }

            // IHomeView_Bindings
            public void Initialize()
            {
                if (!this.initialized)
                {
                    this.Update();
                }
            }

            public void Update()
            {
                this.Update_(this.dataRoot, NOT_PHASED);
                this.initialized = true;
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
                    this.dataRoot = global::WinRT.CastExtensions.As<global::Cortex.App.Pages.Home.StudioPromptChip>(newDataRoot);
                    return true;
                }
                return false;
            }

            // Update methods for each path node used in binding steps.
            private void Update_(global::Cortex.App.Pages.Home.StudioPromptChip obj, int phase)
            {
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        this.Update_Row(obj.Row, phase);
                    }
                }
            }
            private void Update_Row(global::Cortex.App.Pages.Home.SuggestionRow obj, int phase)
            {
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        this.Update_Row_Prompt(obj.Prompt, phase);
                    }
                }
            }
        }

        partial class HomeView_obj19_Bindings
        {
            public void Update()
            {
                this.Update_(this.dataRoot, NOT_PHASED);
                this.initialized = true;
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
                    this.dataRoot = global::WinRT.CastExtensions.As<global::Cortex.App.Pages.Home.TodayNextRow>(newDataRoot);
                    return true;
                }
                return false;
            }

            // Update methods for each path node used in binding steps.
            private void Update_(global::Cortex.App.Pages.Home.TodayNextRow obj, int phase)
            {
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        this.Update_Line(obj.Line, phase);
                        this.Update_Prep(obj.Prep, phase);
                        this.Update_HasPrep(obj.HasPrep, phase);
                    }
                }
            }
            private void Update_Line(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    global::Cortex.App.Pages.Home.HomeView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj20, obj, null);
                }
            }
            private void Update_Prep(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    global::Cortex.App.Pages.Home.HomeView.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj21, obj, null);
                }
            }
            private void Update_HasPrep(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    this.Update_HasPrep_Cast_HasPrep_To_Visibility(obj ?  global::Microsoft.UI.Xaml.Visibility.Visible :  global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_HasPrep_Cast_HasPrep_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    global::Cortex.App.Pages.Home.HomeView.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj21, obj);
                }
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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
            public static void Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(global::Microsoft.UI.Xaml.Controls.ContentControl obj, global::System.Object value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.Object)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.Object), targetNullValue);
                }
                obj.Content = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(global::Microsoft.UI.Xaml.Controls.ItemsControl obj, global::System.Object value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.Object)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.Object), targetNullValue);
                }
                obj.ItemsSource = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_ItemsRepeater_ItemsSource(global::Microsoft.UI.Xaml.Controls.ItemsRepeater obj, global::System.Object value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.Object)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.Object), targetNullValue);
                }
                obj.ItemsSource = value;
            }
            public static void Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase obj, global::System.Windows.Input.ICommand value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.Windows.Input.ICommand)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.Windows.Input.ICommand), targetNullValue);
                }
                obj.Command = value;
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
            public static void Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(global::Microsoft.UI.Xaml.DependencyObject obj, global::System.Object value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                {
                    value = (global::System.Object)global::Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.Object), targetNullValue);
                }
                global::Microsoft.UI.Xaml.Controls.ToolTipService.SetToolTip(obj, value);
            }
            public static void Set_Microsoft_UI_Xaml_FrameworkElement_Margin(global::Microsoft.UI.Xaml.FrameworkElement obj, global::Microsoft.UI.Xaml.Thickness value)
            {
                obj.Margin = value;
            }
            public static void Set_Microsoft_UI_Xaml_UIElement_Visibility(global::Microsoft.UI.Xaml.UIElement obj, global::Microsoft.UI.Xaml.Visibility value)
            {
                obj.Visibility = value;
            }
        }

    }
}

