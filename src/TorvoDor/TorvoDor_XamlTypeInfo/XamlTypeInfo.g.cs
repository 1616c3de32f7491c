#pragma warning disable 1591

namespace TorvoDor.TorvoDor_XamlTypeInfo
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2502")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal partial class XamlTypeInfoProvider
    {
        private global::Microsoft.UI.Xaml.Markup.IXamlType CreateXamlType(int typeIndex)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType = null;

            string typeName = _typeNameTable[typeIndex];
            global::System.Type userType = _typeTable[typeIndex];

            switch (typeIndex)
            {
            case 0:
                {   // Microsoft.UI.Xaml.Controls.XamlControlsResources
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"))
                    {
                        Activator = Activate_0_XamlControlsResources,
                        StaticInitializer = StaticInitializer_0_XamlControlsResources,
                        DictionaryAdd = MapAdd_0_XamlControlsResources,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("UseCompactResources");
                }
                break;

            case 1: // Microsoft.UI.Xaml.ResourceDictionary
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, userType);
                break;

            case 2: // System.Collections.Generic.IDictionary`2<System.Object,System.Object>
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, userType);
                break;

            case 3: // System.Collections.Generic.IEnumerable`1<System.Object>
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, userType);
                break;

            case 4:
                {   // Microsoft.UI.Xaml.Controls.InfoBar
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"))
                    {
                        Activator = Activate_4_InfoBar,
                        StaticInitializer = StaticInitializer_4_InfoBar,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetContentPropertyName("Microsoft.UI.Xaml.Controls.InfoBar.Content");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("Content");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("IsOpen");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("IsClosable");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("Severity");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("Title");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("Message");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ActionButton");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("CloseButtonCommand");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("CloseButtonCommandParameter");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("CloseButtonStyle");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ContentTemplate");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("IconSource");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("IsIconVisible");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("TemplateSettings");
                }
                break;

            case 5: // Microsoft.UI.Xaml.Controls.IconSource
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, userType);
                break;

            case 6:
                {   // Microsoft.UI.Xaml.Controls.InfoBarSeverity
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"))
                    {
                        StaticInitializer = StaticInitializer_6_InfoBarSeverity,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Informational", Microsoft.UI.Xaml.Controls.InfoBarSeverity.Informational);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Success", Microsoft.UI.Xaml.Controls.InfoBarSeverity.Success);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Warning", Microsoft.UI.Xaml.Controls.InfoBarSeverity.Warning);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Error", Microsoft.UI.Xaml.Controls.InfoBarSeverity.Error);
                }
                break;

            case 7:
            {   // System.Enum
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType")){ 
                    StaticInitializer = StaticInitializer_7_Enum, 
                };
            }
            break;

            case 8:  // System.ValueType
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"))
                {
                    StaticInitializer = StaticInitializer_8_ValueType,
                };
                break;

            case 9: // System.Int32
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, userType);
                break;

            case 10:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, userType);
                break;

            case 11:
                {   // System.Windows.Input.ICommand
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, null)
                    {
                        StaticInitializer = StaticInitializer_11_ICommand,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsReturnTypeStub();
                }
                break;

            case 12: // Microsoft.UI.Xaml.Input.StandardUICommand
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, userType);
                break;

            case 13:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, userType);
                break;

            case 14:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, userType);
                break;

            case 15:
                {   // Microsoft.UI.Xaml.Controls.InfoBarTemplateSettings
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"))
                    {
                        StaticInitializer = StaticInitializer_15_InfoBarTemplateSettings,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsReturnTypeStub();
                }
                break;

            case 16:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, userType);
                break;

            case 17:
                {   // Microsoft.UI.Xaml.Controls.NavigationView
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentControl"))
                    {
                        Activator = Activate_17_NavigationView,
                        StaticInitializer = StaticInitializer_17_NavigationView,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("PaneDisplayMode");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("IsBackButtonVisible");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("IsSettingsVisible");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("MenuItems");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("PaneFooter");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("AlwaysShowHeader");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("AutoSuggestBox");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("CompactModeThresholdWidth");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("CompactPaneLength");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ContentOverlay");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("DisplayMode");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ExpandedModeThresholdWidth");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("FooterMenuItems");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("FooterMenuItemsSource");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("Header");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("HeaderTemplate");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("IsBackEnabled");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("IsPaneOpen");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("IsPaneToggleButtonVisible");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("IsPaneVisible");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("IsTitleBarAutoPaddingEnabled");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("MenuItemContainerStyle");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("MenuItemContainerStyleSelector");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("MenuItemTemplate");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("MenuItemTemplateSelector");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("MenuItemsSource");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("OpenPaneLength");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("OverflowLabelMode");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("PaneCustomContent");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("PaneHeader");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("PaneTitle");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("PaneToggleButtonStyle");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("SelectedItem");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("SelectionFollowsFocus");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("SettingsItem");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ShoulderNavigationEnabled");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("TemplateSettings");
                }
                break;

            case 18: // Microsoft.UI.Xaml.Controls.IconElement
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, userType);
                break;

            case 19:
                {   // Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"))
                    {
                        StaticInitializer = StaticInitializer_19_NavigationViewPaneDisplayMode,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Auto", Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode.Auto);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Left", Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode.Left);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Top", Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode.Top);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("LeftCompact", Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode.LeftCompact);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("LeftMinimal", Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode.LeftMinimal);
                }
                break;

            case 20:
                {   // Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"))
                    {
                        StaticInitializer = StaticInitializer_20_NavigationViewBackButtonVisible,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Collapsed", Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible.Collapsed);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Visible", Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible.Visible);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Auto", Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible.Auto);
                }
                break;

            case 21:
                {   // System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.NavigationViewItemBase>
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, null)
                    {
                        StaticInitializer = StaticInitializer_21_IList,
                        CollectionAdd = VectorAdd_21_IList,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsReturnTypeStub();
                }
                break;

            case 22:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, userType);
                break;

            case 23:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, userType);
                break;

            case 24:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, userType);
                break;

            case 25:
                {   // Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"))
                    {
                        StaticInitializer = StaticInitializer_25_NavigationViewDisplayMode,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Minimal", Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode.Minimal);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Compact", Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode.Compact);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Expanded", Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode.Expanded);
                }
                break;

            case 26: // Microsoft.UI.Xaml.Controls.NavigationViewList
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, userType);
                break;

            case 27: // Microsoft.UI.Xaml.Controls.NavigationViewItemHeader
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, userType);
                break;

            case 28:
                {   // Microsoft.UI.Xaml.Controls.NavigationViewOverflowLabelMode
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"))
                    {
                        StaticInitializer = StaticInitializer_28_NavigationViewOverflowLabelMode,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("MoreLabel", Microsoft.UI.Xaml.Controls.NavigationViewOverflowLabelMode.MoreLabel);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("NoLabel", Microsoft.UI.Xaml.Controls.NavigationViewOverflowLabelMode.NoLabel);
                }
                break;

            case 29:
                {   // Microsoft.UI.Xaml.Controls.NavigationViewSelectionFollowsFocus
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"))
                    {
                        StaticInitializer = StaticInitializer_29_NavigationViewSelectionFollowsFocus,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Disabled", Microsoft.UI.Xaml.Controls.NavigationViewSelectionFollowsFocus.Disabled);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Enabled", Microsoft.UI.Xaml.Controls.NavigationViewSelectionFollowsFocus.Enabled);
                }
                break;

            case 30:
                {   // Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"))
                    {
                        StaticInitializer = StaticInitializer_30_NavigationViewShoulderNavigationEnabled,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("WhenSelectionFollowsFocus", Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled.WhenSelectionFollowsFocus);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Always", Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled.Always);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Never", Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled.Never);
                }
                break;

            case 31:
                {   // Microsoft.UI.Xaml.Controls.NavigationViewTemplateSettings
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"))
                    {
                        StaticInitializer = StaticInitializer_31_NavigationViewTemplateSettings,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsReturnTypeStub();
                }
                break;

            case 32:
                {   // Microsoft.UI.Xaml.Controls.NavigationViewItem
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItemBase"))
                    {
                        Activator = Activate_32_NavigationViewItem,
                        StaticInitializer = StaticInitializer_32_NavigationViewItem,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("Icon");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("CompactPaneLength");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("HasUnrealizedChildren");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("InfoBadge");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("IsChildSelected");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("IsExpanded");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("MenuItems");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("MenuItemsSource");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("SelectsOnInvoked");
                }
                break;

            case 33:
                {   // Microsoft.UI.Xaml.Controls.NavigationViewItemBase
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentControl"))
                    {
                        StaticInitializer = StaticInitializer_33_NavigationViewItemBase,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("IsSelected");
                }
                break;

            case 34:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, userType);
                break;

            case 35:
                {   // Microsoft.UI.Xaml.Controls.InfoBadge
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"))
                    {
                        StaticInitializer = StaticInitializer_35_InfoBadge,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsReturnTypeStub();
                }
                break;

            case 36:
                {
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Window"))
                    {
                        Activator = Activate_36_DashboardWindow,
                        StaticInitializer = StaticInitializer_36_DashboardWindow,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsLocalType();
                }
                break;

            case 37:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, userType);
                break;

            case 38:
                {
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Window"))
                    {
                        Activator = Activate_38_OnboardingStripWindow,
                        StaticInitializer = StaticInitializer_38_OnboardingStripWindow,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsLocalType();
                }
                break;

            case 39:
                {
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Window"))
                    {
                        Activator = Activate_39_OverlayWindow,
                        StaticInitializer = StaticInitializer_39_OverlayWindow,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ViewModel");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("CompletionVM");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("InterviewVM");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ChevronVisibility");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ChevronGlyph");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ChevronTooltip");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ManualToggleOpacity");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ManualToggleInteractive");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ManualToggleBackground");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ManualToggleForeground");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ManualToggleBorder");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ManualToggleTooltip");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("WsStatusColor");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("WsStatusText");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("StartButtonLabel");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("StartButtonEnabled");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("IdleOrErrorVisibility");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ActiveVisibility");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("StatusDotColor");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("StatusText");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsLocalType();
                }
                break;

            case 40:
                {
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"))
                    {
                        StaticInitializer = StaticInitializer_40_OverlayViewModel,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsReturnTypeStub();
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsLocalType();
                }
                break;

            case 41:
                {
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"))
                    {
                        StaticInitializer = StaticInitializer_41_CompletionViewModel,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsReturnTypeStub();
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsLocalType();
                }
                break;

            case 42:
                {
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"))
                    {
                        StaticInitializer = StaticInitializer_42_InterviewViewModel,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsReturnTypeStub();
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsLocalType();
                }
                break;

            case 43:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, userType);
                break;

            case 44:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, userType);
                break;

            case 45:
                {
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"))
                    {
                        Activator = Activate_45_AccountPage,
                        StaticInitializer = StaticInitializer_45_AccountPage,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ViewModel");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsLocalType();
                }
                break;

            case 46:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, userType);
                break;

            case 47:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, userType);
                break;

            case 48:
                {
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"))
                    {
                        StaticInitializer = StaticInitializer_48_SettingsViewModel,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsReturnTypeStub();
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsLocalType();
                }
                break;

            case 49:
                {   // Microsoft.UI.Xaml.Controls.ScrollView
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"))
                    {
                        Activator = Activate_49_ScrollView,
                        StaticInitializer = StaticInitializer_49_ScrollView,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetContentPropertyName("Microsoft.UI.Xaml.Controls.ScrollView.Content");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("Content");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ComputedHorizontalScrollBarVisibility");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ComputedHorizontalScrollMode");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ComputedVerticalScrollBarVisibility");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ComputedVerticalScrollMode");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ContentOrientation");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("CurrentAnchor");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ExpressionAnimationSources");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ExtentHeight");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ExtentWidth");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("HorizontalAnchorRatio");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("HorizontalOffset");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("HorizontalScrollBarVisibility");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("HorizontalScrollChainMode");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("HorizontalScrollMode");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("HorizontalScrollRailMode");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("IgnoredInputKinds");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("MaxZoomFactor");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("MinZoomFactor");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ScrollPresenter");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ScrollableHeight");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ScrollableWidth");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("State");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("VerticalAnchorRatio");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("VerticalOffset");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("VerticalScrollBarVisibility");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("VerticalScrollChainMode");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("VerticalScrollMode");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("VerticalScrollRailMode");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ViewportHeight");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ViewportWidth");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ZoomChainMode");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ZoomFactor");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ZoomMode");
                }
                break;

            case 50:
                {   // Microsoft.UI.Xaml.Controls.ScrollingScrollMode
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"))
                    {
                        StaticInitializer = StaticInitializer_50_ScrollingScrollMode,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Enabled", Microsoft.UI.Xaml.Controls.ScrollingScrollMode.Enabled);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Disabled", Microsoft.UI.Xaml.Controls.ScrollingScrollMode.Disabled);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Auto", Microsoft.UI.Xaml.Controls.ScrollingScrollMode.Auto);
                }
                break;

            case 51:
                {   // Microsoft.UI.Xaml.Controls.ScrollingContentOrientation
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"))
                    {
                        StaticInitializer = StaticInitializer_51_ScrollingContentOrientation,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Vertical", Microsoft.UI.Xaml.Controls.ScrollingContentOrientation.Vertical);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Horizontal", Microsoft.UI.Xaml.Controls.ScrollingContentOrientation.Horizontal);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("None", Microsoft.UI.Xaml.Controls.ScrollingContentOrientation.None);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Both", Microsoft.UI.Xaml.Controls.ScrollingContentOrientation.Both);
                }
                break;

            case 52:
                {   // Microsoft.UI.Composition.CompositionPropertySet
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Composition.CompositionObject"))
                    {
                        StaticInitializer = StaticInitializer_52_CompositionPropertySet,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsReturnTypeStub();
                }
                break;

            case 53:
                {   // Microsoft.UI.Composition.CompositionObject
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"))
                    {
                        StaticInitializer = StaticInitializer_53_CompositionObject,
                    };
                }
                break;

            case 54:
                {   // Microsoft.UI.Xaml.Controls.ScrollingScrollBarVisibility
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"))
                    {
                        StaticInitializer = StaticInitializer_54_ScrollingScrollBarVisibility,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Auto", Microsoft.UI.Xaml.Controls.ScrollingScrollBarVisibility.Auto);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Visible", Microsoft.UI.Xaml.Controls.ScrollingScrollBarVisibility.Visible);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Hidden", Microsoft.UI.Xaml.Controls.ScrollingScrollBarVisibility.Hidden);
                }
                break;

            case 55:
                {   // Microsoft.UI.Xaml.Controls.ScrollingChainMode
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"))
                    {
                        StaticInitializer = StaticInitializer_55_ScrollingChainMode,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Auto", Microsoft.UI.Xaml.Controls.ScrollingChainMode.Auto);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Always", Microsoft.UI.Xaml.Controls.ScrollingChainMode.Always);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Never", Microsoft.UI.Xaml.Controls.ScrollingChainMode.Never);
                }
                break;

            case 56:
                {   // Microsoft.UI.Xaml.Controls.ScrollingRailMode
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"))
                    {
                        StaticInitializer = StaticInitializer_56_ScrollingRailMode,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Enabled", Microsoft.UI.Xaml.Controls.ScrollingRailMode.Enabled);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Disabled", Microsoft.UI.Xaml.Controls.ScrollingRailMode.Disabled);
                }
                break;

            case 57:
                {   // Microsoft.UI.Xaml.Controls.ScrollingInputKinds
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"))
                    {
                        StaticInitializer = StaticInitializer_57_ScrollingInputKinds,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("None", Microsoft.UI.Xaml.Controls.ScrollingInputKinds.None);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Touch", Microsoft.UI.Xaml.Controls.ScrollingInputKinds.Touch);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Pen", Microsoft.UI.Xaml.Controls.ScrollingInputKinds.Pen);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("MouseWheel", Microsoft.UI.Xaml.Controls.ScrollingInputKinds.MouseWheel);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Keyboard", Microsoft.UI.Xaml.Controls.ScrollingInputKinds.Keyboard);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Gamepad", Microsoft.UI.Xaml.Controls.ScrollingInputKinds.Gamepad);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("All", Microsoft.UI.Xaml.Controls.ScrollingInputKinds.All);
                }
                break;

            case 58:
                {   // Microsoft.UI.Xaml.Controls.Primitives.ScrollPresenter
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.FrameworkElement"))
                    {
                        StaticInitializer = StaticInitializer_58_ScrollPresenter,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetContentPropertyName("Microsoft.UI.Xaml.Controls.Primitives.ScrollPresenter.Content");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("Content");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsReturnTypeStub();
                }
                break;

            case 59: // Microsoft.UI.Xaml.Controls.Primitives.IScrollController
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, userType);
                break;

            case 60:
                {   // Microsoft.UI.Xaml.Controls.ScrollingInteractionState
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"))
                    {
                        StaticInitializer = StaticInitializer_60_ScrollingInteractionState,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Idle", Microsoft.UI.Xaml.Controls.ScrollingInteractionState.Idle);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Interaction", Microsoft.UI.Xaml.Controls.ScrollingInteractionState.Interaction);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Inertia", Microsoft.UI.Xaml.Controls.ScrollingInteractionState.Inertia);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Animation", Microsoft.UI.Xaml.Controls.ScrollingInteractionState.Animation);
                }
                break;

            case 61: // Microsoft.UI.Xaml.Media.GeneralTransform
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, userType);
                break;

            case 62:
                {   // Microsoft.UI.Xaml.Controls.ScrollingZoomMode
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"))
                    {
                        StaticInitializer = StaticInitializer_62_ScrollingZoomMode,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Enabled", Microsoft.UI.Xaml.Controls.ScrollingZoomMode.Enabled);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Disabled", Microsoft.UI.Xaml.Controls.ScrollingZoomMode.Disabled);
                }
                break;

            case 63:
                {
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"))
                    {
                        Activator = Activate_63_AppSettingsPage,
                        StaticInitializer = StaticInitializer_63_AppSettingsPage,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsLocalType();
                }
                break;

            case 64:
                {
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"))
                    {
                        Activator = Activate_64_AudioSettingsPage,
                        StaticInitializer = StaticInitializer_64_AudioSettingsPage,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("InputDevices");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("OutputDevices");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsLocalType();
                }
                break;

            case 65:
                {
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"))
                    {
                        StaticInitializer = StaticInitializer_65_List,
                        CollectionAdd = VectorAdd_65_List,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsReturnTypeStub();
                }
                break;

            case 66:
                {
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"))
                    {
                        Activator = Activate_66_AudioDevice,
                        StaticInitializer = StaticInitializer_66_AudioDevice,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("Id");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("Name");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("IsDefault");
                }
                break;

            case 67:
                {
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"))
                    {
                        Activator = Activate_67_ChatsPage,
                        StaticInitializer = StaticInitializer_67_ChatsPage,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ViewModel");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsLocalType();
                }
                break;

            case 68:
                {
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"))
                    {
                        StaticInitializer = StaticInitializer_68_ChatsViewModel,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsReturnTypeStub();
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsLocalType();
                }
                break;

            case 69:
                {   // TorvoDor.Views.PauseFinishDialog
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Window"))
                    {
                        Activator = Activate_69_PauseFinishDialog,
                        StaticInitializer = StaticInitializer_69_PauseFinishDialog,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("Result");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsLocalType();
                }
                break;

            case 70:
                {   // TorvoDor.Views.PauseFinishDialog.DialogResult
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"))
                    {
                        StaticInitializer = StaticInitializer_70_DialogResult,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("None", TorvoDor.Views.PauseFinishDialog.DialogResult.None);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Pause", TorvoDor.Views.PauseFinishDialog.DialogResult.Pause);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddEnumValue("Finish", TorvoDor.Views.PauseFinishDialog.DialogResult.Finish);
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsLocalType();
                }
                break;

            case 71:
                {   // Microsoft.UI.Xaml.Controls.ProgressRing
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"))
                    {
                        Activator = Activate_71_ProgressRing,
                        StaticInitializer = StaticInitializer_71_ProgressRing,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("IsActive");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("IsIndeterminate");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("Maximum");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("Minimum");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("TemplateSettings");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("Value");
                }
                break;

            case 72:
                {   // Microsoft.UI.Xaml.Controls.ProgressRingTemplateSettings
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"))
                    {
                        StaticInitializer = StaticInitializer_72_ProgressRingTemplateSettings,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsReturnTypeStub();
                }
                break;

            case 73:
                {
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Window"))
                    {
                        Activator = Activate_73_ResponsePanelWindow,
                        StaticInitializer = StaticInitializer_73_ResponsePanelWindow,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("InterviewVM");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("CompletionVM");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ManualSendVisibility");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("CurrentTopic");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("CurrentQuestion");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("CurrentJustification");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("QuestionCounter");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("CanGoPrev");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("CanGoNext");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("CurrentPlanTopicName");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("PlanTopicCounter");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("CanGoPrevTopic");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("CanGoNextTopic");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("HasQuestionsVisibility");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("HasJustificationVisibility");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("PlanHeaderVisibility");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("PlanQuestionsVisibility");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("PlanNavVisibility");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("PlanCounterVisibility");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("TranscriptPlaceholderVisibility");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("LoadingVisibility");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("LoadingText");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("HasResponseVisibility");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("UpdatingVisibility");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ResponseOpacity");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("EmptyStateVisibility");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsLocalType();
                }
                break;

            case 74:
                {
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Window"))
                    {
                        StaticInitializer = StaticInitializer_74_SignInWindow,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("ViewModel");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsLocalType();
                }
                break;

            case 75:
                {
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"))
                    {
                        StaticInitializer = StaticInitializer_75_SignInViewModel,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsReturnTypeStub();
                }
                break;

            case 76:
                {   // Microsoft.UI.Xaml.Controls.TreeViewNode
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"))
                    {
                        Activator = Activate_76_TreeViewNode,
                        StaticInitializer = StaticInitializer_76_TreeViewNode,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("Children");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("Content");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("Depth");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("HasChildren");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("HasUnrealizedChildren");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("IsExpanded");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).AddMemberName("Parent");
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsBindable();
                }
                break;

            case 77:
                {   // System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.TreeViewNode>
                    xamlType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, userType, null)
                    {
                        StaticInitializer = StaticInitializer_77_IList,
                        CollectionAdd = VectorAdd_77_IList,
                    };
                    (xamlType as global::Microsoft.UI.Xaml.Markup.XamlUserType).SetIsReturnTypeStub();
                }
                break;

            case 78: // Microsoft.UI.Xaml.Controls.ItemCollection
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, userType);
                break;
            }
            return xamlType;
        }
    }
}

#pragma warning restore 1591
