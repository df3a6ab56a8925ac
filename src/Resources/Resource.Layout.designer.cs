#pragma warning disable 1591

namespace EvveDor.Mobile.SydneyAndroid
{
	public partial class Resource
	{
		
		public partial class Id
		{
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public partial class Integer
		{
			
			// aapt resource value: 0x7f0b000a
			public const int abc_config_activityDefaultDur = 2131427338;
			
			// aapt resource value: 0x7f0b000b
			public const int abc_config_activityShortDur = 2131427339;
			
			// aapt resource value: 0x7f0b0001
			public const int app_bar_elevation_anim_duration = 2131427329;
			
			// aapt resource value: 0x7f0b0002
			public const int bottom_sheet_slide_duration = 2131427330;
			
			// aapt resource value: 0x7f0b000c
			public const int cancel_button_image_alpha = 2131427340;
			
			// aapt resource value: 0x7f0b000d
			public const int config_tooltipAnimTime = 2131427341;
			
			// aapt resource value: 0x7f0b0000
			public const int design_snackbar_text_max_lines = 2131427328;
			
			// aapt resource value: 0x7f0b0003
			public const int design_tab_indicator_anim_duration_ms = 2131427331;
			
			// aapt resource value: 0x7f0b0004
			public const int hide_password_duration = 2131427332;
			
			// aapt resource value: 0x7f0b0005
			public const int mtrl_btn_anim_delay_ms = 2131427333;
			
			// aapt resource value: 0x7f0b0006
			public const int mtrl_btn_anim_duration_ms = 2131427334;
			
			// aapt resource value: 0x7f0b0007
			public const int mtrl_chip_anim_duration = 2131427335;
			
			// aapt resource value: 0x7f0b0008
			public const int mtrl_tab_indicator_anim_duration_ms = 2131427336;
			
			// aapt resource value: 0x7f0b0009
			public const int show_password_duration = 2131427337;
			
			// aapt resource value: 0x7f0b000e
			public const int status_bar_notification_info_maxnum = 2131427342;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer()
			{
			}
		}
		
		public partial class Interpolator
		{
			
			// aapt resource value: 0x7f060000
			public const int btn_checkbox_checked_mtrl_animation_interpolator_0 = 2131099648;
			
			// aapt resource value: 0x7f060001
			public const int btn_checkbox_checked_mtrl_animation_interpolator_1 = 2131099649;
			
			// aapt resource value: 0x7f060002
			public const int btn_checkbox_unchecked_mtrl_animation_interpolator_0 = 2131099650;
			
			// aapt resource value: 0x7f060003
			public const int btn_checkbox_unchecked_mtrl_animation_interpolator_1 = 2131099651;
			
			// aapt resource value: 0x7f060004
			public const int btn_radio_to_off_mtrl_animation_interpolator_0 = 2131099652;
			
			// aapt resource value: 0x7f060005
			public const int btn_radio_to_on_mtrl_animation_interpolator_0 = 2131099653;
			
			// aapt resource value: 0x7f060006
			public const int fast_out_slow_in = 2131099654;
			
			// aapt resource value: 0x7f060007
			public const int mtrl_fast_out_linear_in = 2131099655;
			
			// aapt resource value: 0x7f060008
			public const int mtrl_fast_out_slow_in = 2131099656;
			
			// aapt resource value: 0x7f060009
			public const int mtrl_linear = 2131099657;
			
			// aapt resource value: 0x7f06000a
			public const int mtrl_linear_out_slow_in = 2131099658;
			
			static Interpolator()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Interpolator()
			{
			}
		}
		
		public partial class Layout
		{
			
			// aapt resource value: 0x7f030000
			public const int abc_action_bar_title_item = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int abc_action_bar_up_container = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int abc_action_menu_item_layout = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int abc_action_menu_layout = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int abc_action_mode_bar = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int abc_action_mode_close_item_material = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int abc_activity_chooser_view = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int abc_activity_chooser_view_list_item = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int abc_alert_dialog_button_bar_material = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int abc_alert_dialog_material = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int abc_alert_dialog_title_material = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int abc_cascading_menu_item_layout = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int abc_dialog_title_material = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int abc_expanded_menu_layout = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int abc_list_menu_item_checkbox = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int abc_list_menu_item_icon = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int abc_list_menu_item_layout = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int abc_list_menu_item_radio = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int abc_popup_menu_header_item_layout = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int abc_popup_menu_item_layout = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int abc_screen_content_include = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int abc_screen_simple = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int abc_screen_simple_overlay_action_mode = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int abc_screen_toolbar = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int abc_search_dropdown_item_icons_2line = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int abc_search_view = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int abc_select_dialog_material = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int abc_tooltip = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int AddCollection = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int AddContainerToolbar = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int AddEditCollection = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int AddEditContainer = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int AddEditInventoryDataRecordPopUp = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int AddToEbinderToolbar = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int AttachedFileListItem = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int BarcodeSearch = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int BasicListview = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int browser_actions_context_menu_page = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int browser_actions_context_menu_row = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int ChangePassword = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int ChangePhotoSheet = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int ChangeStatusBottomSheet = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int Collection = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int Collections = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int CollectionsCard = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int CompanyLink = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int ConnectionLayout = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int ConnectionToolbar = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int ContactInformation = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int ContainerAddPhotoCard = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int ContainerCheckboxCards = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int ContainerDetails = 2130903091;
			
			// aapt resource value: 0x7f030034
			public const int ContainerDetailsBottomSheet = 2130903092;
			
			// aapt resource value: 0x7f030035
			public const int ContainerFilters = 2130903093;
			
			// aapt resource value: 0x7f030036
			public const int ContainerImageCard = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int ContainerImageView = 2130903095;
			
			// aapt resource value: 0x7f030038
			public const int ContainerManagement = 2130903096;
			
			// aapt resource value: 0x7f030039
			public const int ContainerMove = 2130903097;
			
			// aapt resource value: 0x7f03003a
			public const int Containers = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public const int ContainerScanCard = 2130903099;
			
			// aapt resource value: 0x7f03003c
			public const int ContainerScanCardNineZero = 2130903100;
			
			// aapt resource value: 0x7f03003d
			public const int ContainerSearchDateFilter = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public const int ContainersListItem = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int ContainerSort = 2130903103;
			
			// aapt resource value: 0x7f030040
			public const int ContainerStatus = 2130903104;
			
			// aapt resource value: 0x7f030041
			public const int CopyRight = 2130903105;
			
			// aapt resource value: 0x7f030042
			public const int CopyrightDetails = 2130903106;
			
			// aapt resource value: 0x7f030043
			public const int CreateContainer = 2130903107;
			
			// aapt resource value: 0x7f030044
			public const int custom_dialog = 2130903108;
			
			// aapt resource value: 0x7f030045
			public const int design_bottom_navigation_item = 2130903109;
			
			// aapt resource value: 0x7f030046
			public const int design_bottom_sheet_dialog = 2130903110;
			
			// aapt resource value: 0x7f030047
			public const int design_layout_snackbar = 2130903111;
			
			// aapt resource value: 0x7f030048
			public const int design_layout_snackbar_include = 2130903112;
			
			// aapt resource value: 0x7f030049
			public const int design_layout_tab_icon = 2130903113;
			
			// aapt resource value: 0x7f03004a
			public const int design_layout_tab_text = 2130903114;
			
			// aapt resource value: 0x7f03004b
			public const int design_menu_item_action_area = 2130903115;
			
			// aapt resource value: 0x7f03004c
			public const int design_navigation_item = 2130903116;
			
			// aapt resource value: 0x7f03004d
			public const int design_navigation_item_header = 2130903117;
			
			// aapt resource value: 0x7f03004e
			public const int design_navigation_item_separator = 2130903118;
			
			// aapt resource value: 0x7f03004f
			public const int design_navigation_item_subheader = 2130903119;
			
			// aapt resource value: 0x7f030050
			public const int design_navigation_menu = 2130903120;
			
			// aapt resource value: 0x7f030051
			public const int design_navigation_menu_item = 2130903121;
			
			// aapt resource value: 0x7f030052
			public const int design_text_input_password_icon = 2130903122;
			
			// aapt resource value: 0x7f030053
			public const int DocumentDetails = 2130903123;
			
			// aapt resource value: 0x7f030054
			public const int DocumentDetailsHeader = 2130903124;
			
			// aapt resource value: 0x7f030055
			public const int DomainLayout = 2130903125;
			
			// aapt resource value: 0x7f030056
			public const int DownloadOptions = 2130903126;
			
			// aapt resource value: 0x7f030057
			public const int Ebinder = 2130903127;
			
			// aapt resource value: 0x7f030058
			public const int EbinderCard = 2130903128;
			
			// aapt resource value: 0x7f030059
			public const int EbinderFilters = 2130903129;
			
			// aapt resource value: 0x7f03005a
			public const int EbinderSearchToolbar = 2130903130;
			
			// aapt resource value: 0x7f03005b
			public const int EbinderSortByListItem = 2130903131;
			
			// aapt resource value: 0x7f03005c
			public const int EbinderSortByModal = 2130903132;
			
			// aapt resource value: 0x7f03005d
			public const int expand_button = 2130903133;
			
			// aapt resource value: 0x7f03005e
			public const int Feedback = 2130903134;
			
			// aapt resource value: 0x7f03005f
			public const int GenerateLabels = 2130903135;
			
			// aapt resource value: 0x7f030060
			public const int GenericNoSearchResult = 2130903136;
			
			// aapt resource value: 0x7f030061
			public const int GenrateLabelsListItem = 2130903137;
			
			// aapt resource value: 0x7f030062
			public const int GhsContainer = 2130903138;
			
			// aapt resource value: 0x7f030063
			public const int GhsContainerListItem = 2130903139;
			
			// aapt resource value: 0x7f030064
			public const int GroupsModal = 2130903140;
			
			// aapt resource value: 0x7f030065
			public const int GroupsModalListItem = 2130903141;
			
			// aapt resource value: 0x7f030066
			public const int Help = 2130903142;
			
			// aapt resource value: 0x7f030067
			public const int HelpCreateContainer = 2130903143;
			
			// aapt resource value: 0x7f030068
			public const int HelpDownloadOptions = 2130903144;
			
			// aapt resource value: 0x7f030069
			public const int HelpGenerateLabels = 2130903145;
			
			// aapt resource value: 0x7f03006a
			public const int HelpKitkat = 2130903146;
			
			// aapt resource value: 0x7f03006b
			public const int HelpManagingContainersNineZero = 2130903147;
			
			// aapt resource value: 0x7f03006c
			public const int HelpEvveDorSearch = 2130903148;
			
			// aapt resource value: 0x7f03006d
			public const int HelpSaveRemove = 2130903149;
			
			// aapt resource value: 0x7f03006e
			public const int HelpSaveRemoveDoc = 2130903150;
			
			// aapt resource value: 0x7f03006f
			public const int HelpScanSearchBarcodes = 2130903151;
			
			// aapt resource value: 0x7f030070
			public const int HelpSearchEbinder = 2130903152;
			
			// aapt resource value: 0x7f030071
			public const int HelpSharingDocument = 2130903153;
			
			// aapt resource value: 0x7f030072
			public const int HelpSharingDocuments = 2130903154;
			
			// aapt resource value: 0x7f030073
			public const int HelpSortEbinder = 2130903155;
			
			// aapt resource value: 0x7f030074
			public const int HelpStorage = 2130903156;
			
			// aapt resource value: 0x7f030075
			public const int HelpViewInventory = 2130903157;
			
			// aapt resource value: 0x7f030076
			public const int HelpViewSummary = 2130903158;
			
			// aapt resource value: 0x7f030077
			public const int Home = 2130903159;
			
			// aapt resource value: 0x7f030078
			public const int image_frame = 2130903160;
			
			// aapt resource value: 0x7f030079
			public const int IncompleteDownloadListItem = 2130903161;
			
			// aapt resource value: 0x7f03007a
			public const int IncompleteDownloadModal = 2130903162;
			
			// aapt resource value: 0x7f03007b
			public const int Inventory = 2130903163;
			
			// aapt resource value: 0x7f03007c
			public const int InventoryDataRecordView = 2130903164;
			
			// aapt resource value: 0x7f03007d
			public const int InventoryListItem = 2130903165;
			
			// aapt resource value: 0x7f03007e
			public const int LabelNextToolbar = 2130903166;
			
			// aapt resource value: 0x7f03007f
			public const int ListviewCheckboxItemBasic = 2130903167;
			
			// aapt resource value: 0x7f030080
			public const int ListViewHeader = 2130903168;
			
			// aapt resource value: 0x7f030081
			public const int ListViewItem = 2130903169;
			
			// aapt resource value: 0x7f030082
			public const int ListviewItemBasic = 2130903170;
			
			// aapt resource value: 0x7f030083
			public const int ListviewItemSubtitle = 2130903171;
			
			// aapt resource value: 0x7f030084
			public const int ListviewRadioItemBasic = 2130903172;
			
			// aapt resource value: 0x7f030085
			public const int ListviewThreeItems = 2130903173;
			
			// aapt resource value: 0x7f030086
			public const int LocationsModal = 2130903174;
			
			// aapt resource value: 0x7f030087
			public const int LocationsModalListItem = 2130903175;
			
			// aapt resource value: 0x7f030088
			public const int LocationStatusDialog = 2130903176;
			
			// aapt resource value: 0x7f030089
			public const int Login = 2130903177;
			
			// aapt resource value: 0x7f03008a
			public const int LoginQRCode = 2130903178;
			
			// aapt resource value: 0x7f03008b
			public const int LoginQRCodeTopToolbar = 2130903179;
			
			// aapt resource value: 0x7f03008c
			public const int LoginURL = 2130903180;
			
			// aapt resource value: 0x7f03008d
			public const int MainGhsContainer = 2130903181;
			
			// aapt resource value: 0x7f03008e
			public const int ModifyContainerActions = 2130903182;
			
			// aapt resource value: 0x7f03008f
			public const int MoreBottomSheet = 2130903183;
			
			// aapt resource value: 0x7f030090
			public const int MoveContainer = 2130903184;
			
			// aapt resource value: 0x7f030091
			public const int EvveDorCard = 2130903185;
			
			// aapt resource value: 0x7f030092
			public const int EvveDorCardReadOnly = 2130903186;
			
			// aapt resource value: 0x7f030093
			public const int EvveDorSearch = 2130903187;
			
			// aapt resource value: 0x7f030094
			public const int EvveDorSearchFilter = 2130903188;
			
			// aapt resource value: 0x7f030095
			public const int mtrl_layout_snackbar = 2130903189;
			
			// aapt resource value: 0x7f030096
			public const int mtrl_layout_snackbar_include = 2130903190;
			
			// aapt resource value: 0x7f030097
			public const int MultipleChoiceOptionItems = 2130903191;
			
			// aapt resource value: 0x7f030098
			public const int MultipleChoiceOptions = 2130903192;
			
			// aapt resource value: 0x7f030099
			public const int NavDrawerListItem = 2130903193;
			
			// aapt resource value: 0x7f03009a
			public const int NavigationDrawerMenu = 2130903194;
			
			// aapt resource value: 0x7f03009b
			public const int NoCollections = 2130903195;
			
			// aapt resource value: 0x7f03009c
			public const int NoGhsPictogram = 2130903196;
			
			// aapt resource value: 0x7f03009d
			public const int NoScanHistory = 2130903197;
			
			// aapt resource value: 0x7f03009e
			public const int notification_action = 2130903198;
			
			// aapt resource value: 0x7f03009f
			public const int notification_action_tombstone = 2130903199;
			
			// aapt resource value: 0x7f0300a0
			public const int notification_media_action = 2130903200;
			
			// aapt resource value: 0x7f0300a1
			public const int notification_media_cancel_action = 2130903201;
			
			// aapt resource value: 0x7f0300a2
			public const int notification_template_big_media = 2130903202;
			
			// aapt resource value: 0x7f0300a3
			public const int notification_template_big_media_custom = 2130903203;
			
			// aapt resource value: 0x7f0300a4
			public const int notification_template_big_media_narrow = 2130903204;
			
			// aapt resource value: 0x7f0300a5
			public const int notification_template_big_media_narrow_custom = 2130903205;
			
			// aapt resource value: 0x7f0300a6
			public const int notification_template_custom_big = 2130903206;
			
			// aapt resource value: 0x7f0300a7
			public const int notification_template_icon_group = 2130903207;
			
			// aapt resource value: 0x7f0300a8
			public const int notification_template_lines_media = 2130903208;
			
			// aapt resource value: 0x7f0300a9
			public const int notification_template_media = 2130903209;
			
			// aapt resource value: 0x7f0300aa
			public const int notification_template_media_custom = 2130903210;
			
			// aapt resource value: 0x7f0300ab
			public const int notification_template_part_chronometer = 2130903211;
			
			// aapt resource value: 0x7f0300ac
			public const int notification_template_part_time = 2130903212;
			
			// aapt resource value: 0x7f0300ad
			public const int NullResult = 2130903213;
			
			// aapt resource value: 0x7f0300ae
			public const int OfflineActionToolbar = 2130903214;
			
			// aapt resource value: 0x7f0300af
			public const int OtherLabelInformation = 2130903215;
			
			// aapt resource value: 0x7f0300b0
			public const int PasswordError = 2130903216;
			
			// aapt resource value: 0x7f0300b1
			public const int PDF = 2130903217;
			
			// aapt resource value: 0x7f0300b2
			public const int PhysicalStates = 2130903218;
			
			// aapt resource value: 0x7f0300b3
			public const int preference = 2130903219;
			
			// aapt resource value: 0x7f0300b4
			public const int preference_category = 2130903220;
			
			// aapt resource value: 0x7f0300b5
			public const int preference_category_material = 2130903221;
			
			// aapt resource value: 0x7f0300b6
			public const int preference_dialog_edittext = 2130903222;
			
			// aapt resource value: 0x7f0300b7
			public const int preference_dropdown = 2130903223;
			
			// aapt resource value: 0x7f0300b8
			public const int preference_dropdown_material = 2130903224;
			
			// aapt resource value: 0x7f0300b9
			public const int preference_information = 2130903225;
			
			// aapt resource value: 0x7f0300ba
			public const int preference_information_material = 2130903226;
			
			// aapt resource value: 0x7f0300bb
			public const int preference_list_fragment = 2130903227;
			
			// aapt resource value: 0x7f0300bc
			public const int preference_material = 2130903228;
			
			// aapt resource value: 0x7f0300bd
			public const int preference_recyclerview = 2130903229;
			
			// aapt resource value: 0x7f0300be
			public const int preference_widget_checkbox = 2130903230;
			
			// aapt resource value: 0x7f0300bf
			public const int preference_widget_seekbar = 2130903231;
			
			// aapt resource value: 0x7f0300c0
			public const int preference_widget_seekbar_material = 2130903232;
			
			// aapt resource value: 0x7f0300c1
			public const int preference_widget_switch = 2130903233;
			
			// aapt resource value: 0x7f0300c2
			public const int preference_widget_switch_compat = 2130903234;
			
			// aapt resource value: 0x7f0300c3
			public const int PreviousVersionsList = 2130903235;
			
			// aapt resource value: 0x7f0300c4
			public const int PrintOptions = 2130903236;
			
			// aapt resource value: 0x7f0300c5
			public const int PrintOptionsDiagramFiveByEightTwo = 2130903237;
			
			// aapt resource value: 0x7f0300c6
			public const int PrintOptionsDiagramOneTwoByTwoThree = 2130903238;
			
			// aapt resource value: 0x7f0300c7
			public const int PrintOptionsDiagramThreeFiveByFive = 2130903239;
			
			// aapt resource value: 0x7f0300c8
			public const int PrintOptionsDiagramTwoByFour = 2130903240;
			
			// aapt resource value: 0x7f0300c9
			public const int ProductDetails = 2130903241;
			
			// aapt resource value: 0x7f0300ca
			public const int ProductGroups = 2130903242;
			
			// aapt resource value: 0x7f0300cb
			public const int ProductScanCard = 2130903243;
			
			// aapt resource value: 0x7f0300cc
			public const int ProductScanCardNineZero = 2130903244;
			
			// aapt resource value: 0x7f0300cd
			public const int ProductSummary = 2130903245;
			
			// aapt resource value: 0x7f0300ce
			public const int ProductSummaryKitkat = 2130903246;
			
			// aapt resource value: 0x7f0300cf
			public const int ProductSummarySectionView = 2130903247;
			
			// aapt resource value: 0x7f0300d0
			public const int ResetPasswordDialog = 2130903248;
			
			// aapt resource value: 0x7f0300d1
			public const int SavingRemoving = 2130903249;
			
			// aapt resource value: 0x7f0300d2
			public const int SavingRemovingDoc = 2130903250;
			
			// aapt resource value: 0x7f0300d3
			public const int ScanhistoryView = 2130903251;
			
			// aapt resource value: 0x7f0300d4
			public const int ScanView = 2130903252;
			
			// aapt resource value: 0x7f0300d5
			public const int ScanviewBottomToolbar = 2130903253;
			
			// aapt resource value: 0x7f0300d6
			public const int ScanViewTopToolbar = 2130903254;
			
			// aapt resource value: 0x7f0300d7
			public const int SearchContainers = 2130903255;
			
			// aapt resource value: 0x7f0300d8
			public const int SearchingEbinder = 2130903256;
			
			// aapt resource value: 0x7f0300d9
			public const int SearchLocations = 2130903257;
			
			// aapt resource value: 0x7f0300da
			public const int SearchLocationsListItem = 2130903258;
			
			// aapt resource value: 0x7f0300db
			public const int SearchLocationsListItemViewer = 2130903259;
			
			// aapt resource value: 0x7f0300dc
			public const int Section = 2130903260;
			
			// aapt resource value: 0x7f0300dd
			public const int SectionHeader = 2130903261;
			
			// aapt resource value: 0x7f0300de
			public const int SectionWithButton = 2130903262;
			
			// aapt resource value: 0x7f0300df
			public const int select_dialog_item_material = 2130903263;
			
			// aapt resource value: 0x7f0300e0
			public const int select_dialog_multichoice_material = 2130903264;
			
			// aapt resource value: 0x7f0300e1
			public const int select_dialog_singlechoice_material = 2130903265;
			
			// aapt resource value: 0x7f0300e2
			public const int SelectDataFieldItem = 2130903266;
			
			// aapt resource value: 0x7f0300e3
			public const int SelectDataFields = 2130903267;
			
			// aapt resource value: 0x7f0300e4
			public const int SelectDataFieldSubItems = 2130903268;
			
			// aapt resource value: 0x7f0300e5
			public const int SelectGhsPictogramItem = 2130903269;
			
			// aapt resource value: 0x7f0300e6
			public const int SelectGhsPictograms = 2130903270;
			
			// aapt resource value: 0x7f0300e7
			public const int SelectLabelSize = 2130903271;
			
			// aapt resource value: 0x7f0300e8
			public const int SelectLabelSizeItem = 2130903272;
			
			// aapt resource value: 0x7f0300e9
			public const int SelectLocations = 2130903273;
			
			// aapt resource value: 0x7f0300ea
			public const int SelectLocationsItemsViewer = 2130903274;
			
			// aapt resource value: 0x7f0300eb
			public const int SelectLoctionListItem = 2130903275;
			
			// aapt resource value: 0x7f0300ec
			public const int Settings = 2130903276;
			
			// aapt resource value: 0x7f0300ed
			public const int SettingsKitkat = 2130903277;
			
			// aapt resource value: 0x7f0300ee
			public const int Storage = 2130903278;
			
			// aapt resource value: 0x7f0300ef
			public const int SubmissionQuestionHeader = 2130903279;
			
			// aapt resource value: 0x7f0300f0
			public const int SubmissionQuestionItemHeader = 2130903280;
			
			// aapt resource value: 0x7f0300f1
			public const int SubmissionQuestionMultipleChoice = 2130903281;
			
			// aapt resource value: 0x7f0300f2
			public const int SubmissionQuestionParagraph = 2130903282;
			
			// aapt resource value: 0x7f0300f3
			public const int SubmissionQuestions = 2130903283;
			
			// aapt resource value: 0x7f0300f4
			public const int SubscriptionAgreement = 2130903284;
			
			// aapt resource value: 0x7f0300f5
			public const int SubscriptionAgreementToolbar = 2130903285;
			
			// aapt resource value: 0x7f0300f6
			public const int support_simple_spinner_dropdown_item = 2130903286;
			
			// aapt resource value: 0x7f0300f7
			public const int TermsOfUse = 2130903287;
			
			// aapt resource value: 0x7f0300f8
			public const int ToolBarBlueButton = 2130903288;
			
			// aapt resource value: 0x7f0300f9
			public const int Tutorial1 = 2130903289;
			
			// aapt resource value: 0x7f0300fa
			public const int Tutorial2 = 2130903290;
			
			// aapt resource value: 0x7f0300fb
			public const int Tutorial3 = 2130903291;
			
			// aapt resource value: 0x7f0300fc
			public const int Tutorial4 = 2130903292;
			
			// aapt resource value: 0x7f0300fd
			public const int Tutorial5 = 2130903293;
			
			// aapt resource value: 0x7f0300fe
			public const int TutorialsToolbar = 2130903294;
			
			// aapt resource value: 0x7f0300ff
			public const int TutorialViewPager = 2130903295;
			
			// aapt resource value: 0x7f030100
			public const int TwoButtonsItemMenu = 2130903296;
			
			// aapt resource value: 0x7f030101
			public const int Viewing = 2130903297;
			
			// aapt resource value: 0x7f030102
			public const int zxingscanneractivitylayout = 2130903298;
			
			// aapt resource value: 0x7f030103
			public const int zxingscannerfragmentlayout = 2130903299;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class Menu
		{
			
			// aapt resource value: 0x7f100000
			public const int add_container_toolbar = 2131755008;
			
			// aapt resource value: 0x7f100001
			public const int add_to_ebinder_toolbar = 2131755009;
			
			// aapt resource value: 0x7f100002
			public const int barcode_search = 2131755010;
			
			// aapt resource value: 0x7f100003
			public const int blue_button_menu_toolbar = 2131755011;
			
			// aapt resource value: 0x7f100004
			public const int connection_toolbar = 2131755012;
			
			// aapt resource value: 0x7f100005
			public const int container_action = 2131755013;
			
			// aapt resource value: 0x7f100006
			public const int container_details_document_icon = 2131755014;
			
			// aapt resource value: 0x7f100007
			public const int container_management_menu = 2131755015;
			
			// aapt resource value: 0x7f100008
			public const int ebinder_search_categories = 2131755016;
			
			// aapt resource value: 0x7f100009
			public const int ebinder_search_filters = 2131755017;
			
			// aapt resource value: 0x7f10000a
			public const int ebinder_search_toolbar = 2131755018;
			
			// aapt resource value: 0x7f10000b
			public const int label_next_toolbar = 2131755019;
			
			// aapt resource value: 0x7f10000c
			public const int login_qrcode_top_toolbar = 2131755020;
			
			// aapt resource value: 0x7f10000d
			public const int menu_with_text = 2131755021;
			
			// aapt resource value: 0x7f10000e
			public const int modify_container_toolbar = 2131755022;
			
			// aapt resource value: 0x7f10000f
			public const int evvedor_search_categories = 2131755023;
			
			// aapt resource value: 0x7f100010
			public const int evvedor_search_filters = 2131755024;
			
			// aapt resource value: 0x7f100011
			public const int evvedor_search_toolbar = 2131755025;
			
			// aapt resource value: 0x7f100012
			public const int offline_action_toolbar = 2131755026;
			
			// aapt resource value: 0x7f100013
			public const int overflow_icon = 2131755027;
			
			// aapt resource value: 0x7f100014
			public const int productsummary_actions = 2131755028;
			
			// aapt resource value: 0x7f100015
			public const int scanmenu = 2131755029;
			
			// aapt resource value: 0x7f100016
			public const int scanview_bottom_toolbar = 2131755030;
			
			// aapt resource value: 0x7f100017
			public const int scanview_top_toolbar = 2131755031;
			
			// aapt resource value: 0x7f100018
			public const int subscription_agreement_toolbar = 2131755032;
			
			// aapt resource value: 0x7f100019
			public const int tutorials_toolbar = 2131755033;
			
			// aapt resource value: 0x7f10001a
			public const int two_buttons_item_menu = 2131755034;
			
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu()
			{
			}
		}
	}
}
#pragma warning restore 1591
