#pragma warning disable 1591

namespace EvveDor.Mobile.SydneyAndroid {
	
	
	public partial class Resource {
		
		public partial class Animation {
			
			// aapt resource value: 0x7f040000
			public const int activity_in = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int animation_enter = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int animation_leave = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int slide_out = 2130968579;
			
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		public partial class Array {
			
			// aapt resource value: 0x7f090000
			public const int category_array = 2131296256;
			
			static Array() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Array() {
			}
		}
		
		public partial class Color {
			
			// aapt resource value: 0x7f0c0000
			public const int black = 2131492864;
			
			// aapt resource value: 0x7f0c0001
			public const int fadedLink = 2131492865;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int checkbox_on_background = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int drawer_bg = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int header_cell = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int highlightred = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int highlightwhite = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int ic_action_drawer = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int ic_flash = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int ic_flash_off = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int ic_notification = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int ic_pdf_icon = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int tutorialPager1 = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int tutorialPager2 = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int tutorialPager3 = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int tutorialPager4 = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int tutorialPager5 = 2130837518;
			
			// aapt resource value: 0x7f020100
			public const int ghs_acid = 2130837760;
			
			// aapt resource value: 0x7f020101
			public const int ghs_exclamation = 2130837761;
			
			// aapt resource value: 0x7f020102
			public const int ghs_explosive = 2130837762;
			
			// aapt resource value: 0x7f020103
			public const int ghs_flame = 2130837763;
			
			// aapt resource value: 0x7f020104
			public const int ghs_gas = 2130837764;
			
			// aapt resource value: 0x7f020105
			public const int ghs_image = 2130837765;
			
			// aapt resource value: 0x7f020106
			public const int ghs_oxidize = 2130837766;
			
			// aapt resource value: 0x7f020107
			public const int ghs_pollution = 2130837767;
			
			// aapt resource value: 0x7f020108
			public const int ghs_silhouette = 2130837768;
			
			// aapt resource value: 0x7f020109
			public const int ghs_skull = 2130837769;
			
			// aapt resource value: 0x7f02010a
			public const int hmis = 2130837770;
			
			// aapt resource value: 0x7f02010b
			public const int label_pagination_five = 2130837771;
			
			// aapt resource value: 0x7f02010c
			public const int label_pagination_four = 2130837772;
			
			// aapt resource value: 0x7f02010d
			public const int label_pagination_three = 2130837773;
			
			// aapt resource value: 0x7f02010e
			public const int label_pagination_two = 2130837774;
			
			// aapt resource value: 0x7f02010f
			public const int nfpa = 2130837775;
			
			// aapt resource value: 0x7f020110
			public const int ppe_apron = 2130837776;
			
			// aapt resource value: 0x7f020111
			public const int ppe_boots = 2130837777;
			
			// aapt resource value: 0x7f020112
			public const int ppe_duskmask = 2130837778;
			
			// aapt resource value: 0x7f020113
			public const int ppe_faceshield = 2130837779;
			
			// aapt resource value: 0x7f020114
			public const int ppe_fullsuit = 2130837780;
			
			// aapt resource value: 0x7f020115
			public const int ppe_gloves = 2130837781;
			
			// aapt resource value: 0x7f020116
			public const int ppe_respirator = 2130837782;
			
			// aapt resource value: 0x7f020117
			public const int ppe_safetyglasses = 2130837783;
			
			// aapt resource value: 0x7f020118
			public const int ppe_selfcontainedrespirator = 2130837784;
			
			// aapt resource value: 0x7f020119
			public const int whmis = 2130837785;
			
			// aapt resource value: 0x7f02011a
			public const int cloud_download = 2130837786;
			
			// aapt resource value: 0x7f02011b
			public const int ic_active = 2130837787;
			
			// aapt resource value: 0x7f02011c
			public const int ic_containers_nav = 2130837788;
			
			// aapt resource value: 0x7f02011d
			public const int ic_containers_nav_selected = 2130837789;
			
			// aapt resource value: 0x7f02011e
			public const int ic_download = 2130837790;
			
			// aapt resource value: 0x7f02011f
			public const int ic_inactive = 2130837791;
			
			// aapt resource value: 0x7f020120
			public const int ic_nav_search = 2130837792;
			
			// aapt resource value: 0x7f020121
			public const int ic_nav_search_selected = 2130837793;
			
			// aapt resource value: 0x7f020122
			public const int ic_pdf_ghs = 2130837794;
			
			// aapt resource value: 0x7f020123
			public const int ic_pdf_sds = 2130837795;
			
			// aapt resource value: 0x7f020124
			public const int icon_ebinder = 2130837796;
			
			// aapt resource value: 0x7f020125
			public const int icon_ebinder_selected = 2130837797;
			
			// aapt resource value: 0x7f020126
			public const int icon_feedback = 2130837798;
			
			// aapt resource value: 0x7f020127
			public const int icon_feedback_selected = 2130837799;
			
			// aapt resource value: 0x7f020128
			public const int icon_help = 2130837800;
			
			// aapt resource value: 0x7f020129
			public const int icon_help_selected = 2130837801;
			
			// aapt resource value: 0x7f02012a
			public const int icon_settings = 2130837802;
			
			// aapt resource value: 0x7f02012b
			public const int icon_settings_selected = 2130837803;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Id {
			




			// aapt resource value: 0x7F0D0576
			public const int more_actions = 2131559798;
			// aapt resource value: 0x7F0D0575
			public const int productDetailsList = 2131559797;
			// aapt resource value: 0x7F0D0574
			public const int selectProduct = 2131559796;
			// aapt resource value: 0x7F0D0573
			public const int products_list = 2131559795;
			// aapt resource value: 0x7f0d03d7
			public const int AddContainerModifyContainerToolbarSave = 2131559383;
			
			// aapt resource value: 0x7f0d03d8
			public const int AddEditContainerToolbar = 2131559384;
			
			// aapt resource value: 0x7f0d03d9
			public const int AddEditContainerToolbarCancel = 2131559385;
			
			// aapt resource value: 0x7f0d03da
			public const int AddFilterButton = 2131559386;
			
			// aapt resource value: 0x7f0d03db
			public const int AddNewContainerType = 2131559387;
			
			// aapt resource value: 0x7f0d03dc
			public const int BarCodeDocumentId = 2131559388;
			
			// aapt resource value: 0x7f0d03dd
			public const int Barcode = 2131559389;
			
			// aapt resource value: 0x7f0d03de
			public const int BtnSelectAll = 2131559390;
			
			// aapt resource value: 0x7f0d03df
			public const int CategoryLayout = 2131559391;
			
			// aapt resource value: 0x7f0d03e0
			public const int CompanyLinkLayout = 2131559392;
			
			// aapt resource value: 0x7f0d03e1
			public const int ConnectionText = 2131559393;
			
			// aapt resource value: 0x7f0d03e2
			public const int ConnectionToolbar = 2131559394;
			
			// aapt resource value: 0x7f0d03e3
			public const int ContainerCount = 2131559395;
			
			// aapt resource value: 0x7f0d03e4
			public const int ContainerCustomField1Label = 2131559396;
			
			// aapt resource value: 0x7f0d03e5
			public const int ContainerCustomField2Label = 2131559397;
			
			// aapt resource value: 0x7f0d03e6
			public const int ContainerLocation = 2131559398;
			
			// aapt resource value: 0x7f0d03e7
			public const int ContainerName = 2131559399;
			
			// aapt resource value: 0x7f0d03e8
			public const int ContainerOwnerFirstName = 2131559400;
			
			// aapt resource value: 0x7f0d03e9
			public const int ContainerOwnerLastName = 2131559401;
			
			// aapt resource value: 0x7f0d03ea
			public const int ContainerScanHistoryBarcode = 2131559402;
			
			// aapt resource value: 0x7f0d03eb
			public const int ContainerScanHistoryCheckBox = 2131559403;
			
			// aapt resource value: 0x7f0d03ec
			public const int ContainerScanHistoryLocation = 2131559404;
			
			// aapt resource value: 0x7f0d03ed
			public const int ContainerScanHistoryName = 2131559405;
			
			// aapt resource value: 0x7f0d03ee
			public const int ContainerScanHistoryStatus = 2131559406;
			
			// aapt resource value: 0x7f0d03ef
			public const int ContainerType = 2131559407;
			
			// aapt resource value: 0x7f0d03f0
			public const int ContainerTypeLabel = 2131559408;
			
			// aapt resource value: 0x7f0d03f1
			public const int Copyright = 2131559409;
			
			// aapt resource value: 0x7f0d03f2
			public const int CustomField = 2131559410;
			
			// aapt resource value: 0x7f0d03f3
			public const int CustomField1 = 2131559411;
			
			// aapt resource value: 0x7f0d03f4
			public const int CustomField2 = 2131559412;
			
			// aapt resource value: 0x7f0d03f5
			public const int CustomFieldLabel = 2131559413;
			
			// aapt resource value: 0x7f0d03f6
			public const int CustomTextInputLayout = 2131559414;
			
			// aapt resource value: 0x7f0d03f7
			public const int DownloadOnWifi = 2131559415;
			
			// aapt resource value: 0x7f0d03f8
			public const int DrawerLayout = 2131559416;
			
			// aapt resource value: 0x7f0d03f9
			public const int Ebinder = 2131559417;
			
			// aapt resource value: 0x7f0d03fa
			public const int EndDate = 2131559418;
			
			// aapt resource value: 0x7f0d03fb
			public const int EndDateLabel = 2131559419;
			
			// aapt resource value: 0x7f0d03fc
			public const int ExcludeRegulatoryFormat = 2131559420;
			
			// aapt resource value: 0x7f0d03fd
			public const int ExpirationDate = 2131559421;
			
			// aapt resource value: 0x7f0d03fe
			public const int FlashButton = 2131559422;
			
			// aapt resource value: 0x7f0d03ff
			public const int Gas = 2131559423;
			
			// aapt resource value: 0x7f0d0400
			public const int IncompleteProductList = 2131559424;
			
			// aapt resource value: 0x7f0d0401
			public const int ItemViewTag = 2131559425;
			
			// aapt resource value: 0x7f0d0402
			public const int Item_Key = 2131559426;
			
			// aapt resource value: 0x7f0d0403
			public const int Liquid = 2131559427;
			
			// aapt resource value: 0x7f0d0404
			public const int ListItem = 2131559428;
			
			// aapt resource value: 0x7f0d0405
			public const int MenuContent = 2131559429;
			
			// aapt resource value: 0x7f0d0406
			public const int Mixture = 2131559430;
			
			// aapt resource value: 0x7f0d0407
			public const int Preferences = 2131559431;
			
			// aapt resource value: 0x7f0d0408
			public const int Pressure = 2131559432;
			
			// aapt resource value: 0x7f0d0409
			public const int PrivacyPolicy = 2131559433;
			
			// aapt resource value: 0x7f0d040a
			public const int ProductScanHistoryCount = 2131559434;
			
			// aapt resource value: 0x7f0d040b
			public const int ProductScanHistoryName = 2131559435;
			
			// aapt resource value: 0x7f0d040c
			public const int ProductScanViewManufacturer = 2131559436;
			
			// aapt resource value: 0x7f0d040d
			public const int ProductScanViewRevisionDate = 2131559437;
			
			// aapt resource value: 0x7f0d040e
			public const int ProductScanViewUPCCode = 2131559438;
			
			// aapt resource value: 0x7f0d040f
			public const int Pure = 2131559439;
			
			// aapt resource value: 0x7f0d0410
			public const int ScanHIstorySectionSelectAllBtn = 2131559440;
			
			// aapt resource value: 0x7f0d0411
			public const int ScanHistorySectionDate = 2131559441;
			
			// aapt resource value: 0x7f0d0412
			public const int ScanHistorySectionLayout = 2131559442;
			
			// aapt resource value: 0x7f0d0413
			public const int SearchRecyclerView = 2131559443;
			
			// aapt resource value: 0x7f0d0414
			public const int SearchResultCount = 2131559444;
			
			// aapt resource value: 0x7f0d0415
			public const int SearchToolbar = 2131559445;
			
			// aapt resource value: 0x7f0d0416
			public const int Size = 2131559446;
			
			// aapt resource value: 0x7f0d0417
			public const int Solid = 2131559447;
			
			// aapt resource value: 0x7f0d0418
			public const int SpecificGravity = 2131559448;
			
			// aapt resource value: 0x7f0d0419
			public const int StartDate = 2131559449;
			
			// aapt resource value: 0x7f0d041a
			public const int Status = 2131559450;
			
			// aapt resource value: 0x7f0d041b
			public const int StorageLocationConfidential = 2131559451;
			
			// aapt resource value: 0x7f0d041c
			public const int Summary_Key = 2131559452;
			
			// aapt resource value: 0x7f0d041d
			public const int Temperature = 2131559453;
			
			// aapt resource value: 0x7f0d041e
			public const int TradeSecret = 2131559454;
			
			// aapt resource value: 0x7f0d041f
			public const int Umid = 2131559455;
			
			// aapt resource value: 0x7f0d0420
			public const int UnitOfMesureLabel = 2131559456;
			
			// aapt resource value: 0x7f0d0421
			public const int UnitsOfMeasure = 2131559457;
			
			// aapt resource value: 0x7f0d0422
			public const int UpdatePasswordUsernameTextView = 2131559458;
			
			// aapt resource value: 0x7f0d0423
			public const int UsernameLabelTextView = 2131559459;
			
			// aapt resource value: 0x7f0d0424
			public const int UsernameTextView = 2131559460;
			
			// aapt resource value: 0x7f0d0425
			public const int VaporDensity = 2131559461;
			
			// aapt resource value: 0x7f0d0426
			public const int WeightInPounds = 2131559462;
			
			// aapt resource value: 0x7f0d0427
			public const int action_all_categories = 2131559463;
			
			// aapt resource value: 0x7f0d0428
			public const int action_cas = 2131559464;
			
			// aapt resource value: 0x7f0d0429
			public const int action_generate_label = 2131559465;
			
			// aapt resource value: 0x7f0d042a
			public const int action_manufacturer = 2131559466;
			
			// aapt resource value: 0x7f0d042b
			public const int action_product_code = 2131559467;
			
			// aapt resource value: 0x7f0d042c
			public const int action_product_container = 2131559468;
			
			// aapt resource value: 0x7f0d042d
			public const int action_product_name = 2131559469;
			
			// aapt resource value: 0x7f0d042e
			public const int action_scan = 2131559470;
			
			// aapt resource value: 0x7f0d042f
			public const int action_share = 2131559471;
			
			// aapt resource value: 0x7f0d0430
			public const int action_view_inventory = 2131559472;
			
			// aapt resource value: 0x7f0d0431
			public const int actionbar_camera_stop_scan = 2131559473;
			
			// aapt resource value: 0x7f0d0432
			public const int actionbar_check_boxes = 2131559474;
			
			// aapt resource value: 0x7f0d0433
			public const int actionbar_done = 2131559475;
			
			// aapt resource value: 0x7f0d0434
			public const int actionbar_scan = 2131559476;
			
			// aapt resource value: 0x7f0d0435
			public const int activeRadioButton = 2131559477;
			
			// aapt resource value: 0x7f0d0436
			public const int active_img_listview = 2131559478;
			
			// aapt resource value: 0x7f0d0437
			public const int active_textview = 2131559479;
			
			// aapt resource value: 0x7f0d0438
			public const int addEbinder = 2131559480;
			
			// aapt resource value: 0x7f0d0439
			public const int addEbinder_add = 2131559481;
			
			// aapt resource value: 0x7f0d043a
			public const int addPhoto = 2131559482;
			
			// aapt resource value: 0x7f0d043b
			public const int addPhotoBtn = 2131559483;
			
			// aapt resource value: 0x7f0d043c
			public const int addPhotoLayoutView = 2131559484;
			
			// aapt resource value: 0x7f0d043d
			public const int addRecordBtn = 2131559485;
			
			// aapt resource value: 0x7f0d043e
			public const int allCategories = 2131559486;
			
			// aapt resource value: 0x7f0d043f
			public const int allRadioButton = 2131559487;
			
			// aapt resource value: 0x7f0d0440
			public const int amount_remaining_edittext = 2131559488;
			
			// aapt resource value: 0x7f0d0441
			public const int amount_remaining_layout = 2131559489;
			
			// aapt resource value: 0x7f0d0442
			public const int assigned_img_listview = 2131559490;
			
			// aapt resource value: 0x7f0d0443
			public const int availablestoragetextview = 2131559491;
			
			// aapt resource value: 0x7f0d0444
			public const int bodyContent = 2131559492;
			
			// aapt resource value: 0x7f0d0445
			public const int bottomToolbarBottom = 2131559493;
			
			// aapt resource value: 0x7f0d0446
			public const int btnDoneScanning = 2131559494;
			
			// aapt resource value: 0x7f0d0447
			public const int btnGenerateLabels = 2131559495;
			
			// aapt resource value: 0x7f0d0448
			public const int btnHowCreateContainer = 2131559496;
			
			// aapt resource value: 0x7f0d0449
			public const int btnHowCreateSearch = 2131559497;
			
			// aapt resource value: 0x7f0d044a
			public const int btnHowSaveDoc = 2131559498;
			
			// aapt resource value: 0x7f0d044b
			public const int btnHowScanToSearch = 2131559499;
			
			// aapt resource value: 0x7f0d044c
			public const int btnHowSearch = 2131559500;
			
			// aapt resource value: 0x7f0d044d
			public const int btnHowSharIndividualDoc = 2131559501;
			
			// aapt resource value: 0x7f0d044e
			public const int btnHowShare = 2131559502;
			
			// aapt resource value: 0x7f0d044f
			public const int btnHowSort = 2131559503;
			
			// aapt resource value: 0x7f0d0450
			public const int btnHowToRegisterContainer = 2131559504;
			
			// aapt resource value: 0x7f0d0451
			public const int btnHowToUpdateInventory = 2131559505;
			
			// aapt resource value: 0x7f0d0452
			public const int btnHowViewDoc = 2131559506;
			
			// aapt resource value: 0x7f0d0453
			public const int btnHowViewInventory = 2131559507;
			
			// aapt resource value: 0x7f0d0454
			public const int btnLearnMenu = 2131559508;
			
			// aapt resource value: 0x7f0d0455
			public const int btnSubmit = 2131559509;
			
			// aapt resource value: 0x7f0d0456
			public const int btn_next = 2131559510;
			
			// aapt resource value: 0x7f0d0457
			public const int btn_previous = 2131559511;
			
			// aapt resource value: 0x7f0d0458
			public const int button = 2131559512;
			
			// aapt resource value: 0x7f0d0459
			public const int buttonActionToolbar = 2131559513;
			
			// aapt resource value: 0x7f0d045a
			public const int cancel_button = 2131559514;
			
			// aapt resource value: 0x7f0d045b
			public const int cardView = 2131559515;
			
			// aapt resource value: 0x7f0d045c
			public const int cardViewBody = 2131559516;
			
			// aapt resource value: 0x7f0d045d
			public const int cardViewDivider = 2131559517;
			
			// aapt resource value: 0x7f0d045e
			public const int cardViewFrame = 2131559518;
			
			// aapt resource value: 0x7f0d045f
			public const int categoryName = 2131559519;
			
			// aapt resource value: 0x7f0d0460
			public const int cell_date = 2131559520;
			
			// aapt resource value: 0x7f0d0461
			public const int cell_error_msg = 2131559521;
			
			// aapt resource value: 0x7f0d0462
			public const int cell_heading = 2131559522;
			
			// aapt resource value: 0x7f0d0463
			public const int cell_name = 2131559523;
			
			// aapt resource value: 0x7f0d0464
			public const int cell_size = 2131559524;
			
			// aapt resource value: 0x7f0d0465
			public const int cell_text = 2131559525;
			
			// aapt resource value: 0x7f0d0466
			public const int cell_title = 2131559526;
			
			// aapt resource value: 0x7f0d0467
			public const int cell_type = 2131559527;
			
			// aapt resource value: 0x7f0d0468
			public const int cell_value = 2131559528;
			
			// aapt resource value: 0x7f0d0469
			public const int change_wip_button = 2131559529;
			
			// aapt resource value: 0x7f0d046a
			public const int checkBoxGroup = 2131559530;
			
			// aapt resource value: 0x7f0d046b
			public const int chkBoxPhysical = 2131559531;
			
			// aapt resource value: 0x7f0d046c
			public const int chkLocation = 2131559532;
			
			// aapt resource value: 0x7f0d046d
			public const int chkboxLocation = 2131559533;
			
			// aapt resource value: 0x7f0d046e
			public const int clearSearchText = 2131559534;
			
			// aapt resource value: 0x7f0d046f
			public const int cloud_download = 2131559535;
			
			// aapt resource value: 0x7f0d0470
			public const int companyName = 2131559536;
			
			// aapt resource value: 0x7f0d0471
			public const int connectionToolbar1 = 2131559537;
			
			// aapt resource value: 0x7f0d0472
			public const int connectionToolbarText = 2131559538;
			
			// aapt resource value: 0x7f0d0473
			public const int connection_text = 2131559539;
			
			// aapt resource value: 0x7f0d0474
			public const int connection_toolbar = 2131559540;
			
			// aapt resource value: 0x7f0d0475
			public const int connectiontext = 2131559541;
			
			// aapt resource value: 0x7f0d0476
			public const int containerImageView = 2131559542;
			
			// aapt resource value: 0x7f0d0477
			public const int containerInventoryUsageValue = 2131559543;
			
			// aapt resource value: 0x7f0d0478
			public const int containerInventoryUseDateValue = 2131559544;
			
			// aapt resource value: 0x7f0d0479
			public const int containerSize = 2131559545;
			
			// aapt resource value: 0x7f0d047a
			public const int containerSizeCoachTextView = 2131559546;
			
			// aapt resource value: 0x7f0d047b
			public const int containerSizeLayout = 2131559547;
			
			// aapt resource value: 0x7f0d047c
			public const int containerStatusLayout = 2131559548;
			
			// aapt resource value: 0x7f0d047d
			public const int containerType = 2131559549;
			
			// aapt resource value: 0x7f0d047e
			public const int containerTypeCoachTextView = 2131559550;
			
			// aapt resource value: 0x7f0d047f
			public const int containerTypeLayout = 2131559551;
			
			// aapt resource value: 0x7f0d0480
			public const int containerUom = 2131559552;
			
			// aapt resource value: 0x7f0d0481
			public const int containerUomLayout = 2131559553;
			
			// aapt resource value: 0x7f0d0482
			public const int container_card = 2131559554;
			
			// aapt resource value: 0x7f0d0483
			public const int container_location_layout = 2131559555;
			
			// aapt resource value: 0x7f0d0484
			public const int container_management_bottom_toolbar_item_1 = 2131559556;
			
			// aapt resource value: 0x7f0d0485
			public const int container_management_bottom_toolbar_item_2 = 2131559557;
			
			// aapt resource value: 0x7f0d0486
			public const int container_management_framelayout = 2131559558;
			
			// aapt resource value: 0x7f0d0487
			public const int container_name_layout = 2131559559;
			
			// aapt resource value: 0x7f0d0488
			public const int container_nine_fields_layout = 2131559560;
			
			// aapt resource value: 0x7f0d0489
			public const int container_type_spinner = 2131559561;
			
			// aapt resource value: 0x7f0d048a
			public const int content_frame = 2131559562;
			
			// aapt resource value: 0x7f0d048b
			public const int copyrightWebview = 2131559563;
			
			// aapt resource value: 0x7f0d048c
			public const int createdByValue = 2131559564;
			
			// aapt resource value: 0x7f0d048d
			public const int dataFieldsChkBox = 2131559565;
			
			// aapt resource value: 0x7f0d048e
			public const int dateCreatedValue = 2131559566;
			
			// aapt resource value: 0x7f0d048f
			public const int deleteInvBtn = 2131559567;
			
			// aapt resource value: 0x7f0d0490
			public const int delete_action = 2131559568;
			
			// aapt resource value: 0x7f0d0491
			public const int documentID = 2131559569;
			
			// aapt resource value: 0x7f0d0492
			public const int documentSummary_layout = 2131559570;
			
			// aapt resource value: 0x7f0d0493
			public const int domainNameTxt = 2131559571;
			
			// aapt resource value: 0x7f0d0494
			public const int download = 2131559572;
			
			// aapt resource value: 0x7f0d0495
			public const int download_action = 2131559573;
			
			// aapt resource value: 0x7f0d0496
			public const int ebinder_list = 2131559574;
			
			// aapt resource value: 0x7f0d0497
			public const int ebinder_search = 2131559575;
			
			// aapt resource value: 0x7f0d0498
			public const int ebinderstoragetextview = 2131559576;
			
			// aapt resource value: 0x7f0d0499
			public const int et_quantity = 2131559577;
			
			// aapt resource value: 0x7f0d049a
			public const int evvedorSearch = 2131559578;
			
			// aapt resource value: 0x7f0d049b
			public const int evvedorSearch_regulatory_layout = 2131559579;
			
			// aapt resource value: 0x7f0d049c
			public const int evvedorSearch_regulatory_remove_button = 2131559580;
			
			// aapt resource value: 0x7f0d049d
			public const int evvedorSearch_regulatory_text = 2131559581;
			
			// aapt resource value: 0x7f0d049e
			public const int evvedorSearch_revision_date_layout = 2131559582;
			
			// aapt resource value: 0x7f0d049f
			public const int evvedorSearch_revision_date_remove_button = 2131559583;
			
			// aapt resource value: 0x7f0d04a0
			public const int evvedorSearch_revision_date_textview = 2131559584;
			
			// aapt resource value: 0x7f0d04a1
			public const int evvedorSearch_sort_by_remove_button = 2131559585;
			
			// aapt resource value: 0x7f0d04a2
			public const int evvedorSearch_sort_by_text = 2131559586;
			
			// aapt resource value: 0x7f0d04a3
			public const int evvedorSearch_sortby_layout = 2131559587;
			
			// aapt resource value: 0x7f0d04a4
			public const int evvedor_no_saved_search_tip = 2131559588;
			
			// aapt resource value: 0x7f0d04a5
			public const int evvedor_no_saved_search_tip2 = 2131559589;
			
			// aapt resource value: 0x7f0d04a6
			public const int evvedor_no_saved_search_tip3 = 2131559590;
			
			// aapt resource value: 0x7f0d04a7
			public const int evvedor_no_saved_search_tip_evvedor = 2131559591;
			
			// aapt resource value: 0x7f0d04a8
			public const int evvedor_no_saved_search_tip_evvedor_layout = 2131559592;
			
			// aapt resource value: 0x7f0d04a9
			public const int evvedor_no_saved_search_tip_layout = 2131559593;
			
			// aapt resource value: 0x7f0d04aa
			public const int excludeRegSwitch = 2131559594;
			
			// aapt resource value: 0x7f0d04ab
			public const int existingRecordRecyclerView = 2131559595;
			
			// aapt resource value: 0x7f0d04ac
			public const int expirationDateTitle = 2131559596;
			
			// aapt resource value: 0x7f0d04ad
			public const int filterListName = 2131559597;
			
			// aapt resource value: 0x7f0d04ae
			public const int filter_archived = 2131559598;
			
			// aapt resource value: 0x7f0d04af
			public const int filter_groups = 2131559599;
			
			// aapt resource value: 0x7f0d04b0
			public const int filter_location_status = 2131559600;
			
			// aapt resource value: 0x7f0d04b1
			public const int filter_locations = 2131559601;
			
			// aapt resource value: 0x7f0d04b2
			public const int filter_offline = 2131559602;
			
			// aapt resource value: 0x7f0d04b3
			public const int filter_rb = 2131559603;
			
			// aapt resource value: 0x7f0d04b4
			public const int filter_sortby = 2131559604;
			
			// aapt resource value: 0x7f0d04b5
			public const int filters_btn = 2131559605;
			
			// aapt resource value: 0x7f0d04b6
			public const int frameMainContent = 2131559606;
			
			// aapt resource value: 0x7f0d04b7
			public const int frame_layout_container_management = 2131559607;
			
			// aapt resource value: 0x7f0d04b8
			public const int ghsCheckbox = 2131559608;
			
			// aapt resource value: 0x7f0d04b9
			public const int ghsPictogramsView = 2131559609;
			
			// aapt resource value: 0x7f0d04ba
			public const int ghs_image_four = 2131559610;
			
			// aapt resource value: 0x7f0d04bb
			public const int ghs_image_one = 2131559611;
			
			// aapt resource value: 0x7f0d04bc
			public const int ghs_image_three = 2131559612;
			
			// aapt resource value: 0x7f0d04bd
			public const int ghs_image_two = 2131559613;
			
			// aapt resource value: 0x7f0d04be
			public const int groups_listview = 2131559614;
			
			// aapt resource value: 0x7f0d04bf
			public const int hdnEbDocId = 2131559615;
			
			// aapt resource value: 0x7f0d04c0
			public const int header1_textview = 2131559616;
			
			// aapt resource value: 0x7f0d04c1
			public const int header2_textview = 2131559617;
			
			// aapt resource value: 0x7f0d04c2
			public const int header_sub_title = 2131559618;
			
			// aapt resource value: 0x7f0d04c3
			public const int header_text = 2131559619;
			
			// aapt resource value: 0x7f0d04c4
			public const int hwDownloadOptions = 2131559620;
			
			// aapt resource value: 0x7f0d04c5
			public const int inActiveRadioButton = 2131559621;
			
			// aapt resource value: 0x7f0d04c6
			public const int inactive_textview = 2131559622;
			
			// aapt resource value: 0x7f0d04c7
			public const int internalEditText = 2131559623;
			
			// aapt resource value: 0x7f0d04c8
			public const int inventoryPoundsLbl = 2131559624;
			
			// aapt resource value: 0x7f0d04c9
			public const int inventoryWeightLbl = 2131559625;
			
			// aapt resource value: 0x7f0d04ca
			public const int itemCheckbox = 2131559626;
			
			// aapt resource value: 0x7f0d04cb
			public const int itemCheckboxLayout = 2131559627;
			
			// aapt resource value: 0x7f0d04cc
			public const int iv_archive = 2131559628;
			
			// aapt resource value: 0x7f0d04cd
			public const int iv_expand = 2131559629;
			
			// aapt resource value: 0x7f0d04ce
			public const int iv_pagination = 2131559630;
			
			// aapt resource value: 0x7f0d04cf
			public const int iv_pdf = 2131559631;
			
			// aapt resource value: 0x7f0d04d0
			public const int lblCasNo = 2131559632;
			
			// aapt resource value: 0x7f0d04d1
			public const int lblQuestionText = 2131559633;
			
			// aapt resource value: 0x7f0d04d2
			public const int lblRevisionDate = 2131559634;
			
			// aapt resource value: 0x7f0d04d3
			public const int lblToDoConfigMessage = 2131559635;
			
			// aapt resource value: 0x7f0d04d4
			public const int list_item_radio = 2131559636;
			
			// aapt resource value: 0x7f0d04d5
			public const int listviewmodal_textview = 2131559637;
			
			// aapt resource value: 0x7f0d04d6
			public const int loading = 2131559638;
			
			// aapt resource value: 0x7f0d04d7
			public const int loadingDocument = 2131559639;
			
			// aapt resource value: 0x7f0d04d8
			public const int loadingResult = 2131559640;
			
			// aapt resource value: 0x7f0d04d9
			public const int locConfidentialSwitch = 2131559641;
			
			// aapt resource value: 0x7f0d04da
			public const int location_listview = 2131559642;
			
			// aapt resource value: 0x7f0d04db
			public const int location_name = 2131559643;
			
			// aapt resource value: 0x7f0d04dc
			public const int location_name_layout = 2131559644;
			
			// aapt resource value: 0x7f0d04dd
			public const int location_name_listview = 2131559645;
			
			// aapt resource value: 0x7f0d04de
			public const int location_select = 2131559646;
			
			// aapt resource value: 0x7f0d04df
			public const int logout_button = 2131559647;
			
			// aapt resource value: 0x7f0d04e0
			public const int manufacturer_alias = 2131559648;
			
			// aapt resource value: 0x7f0d04e1
			public const int menu_offline_mode = 2131559649;
			
			// aapt resource value: 0x7f0d04e2
			public const int menu_sort = 2131559650;
			
			// aapt resource value: 0x7f0d04e3
			public const int multiple_choice_options_listview = 2131559651;
			
			// aapt resource value: 0x7f0d04e4
			public const int nameViewLayout = 2131559652;
			
			// aapt resource value: 0x7f0d04e5
			public const int navBarTitle = 2131559653;
			
			// aapt resource value: 0x7f0d04e6
			public const int navImg = 2131559654;
			
			// aapt resource value: 0x7f0d04e7
			public const int nextButton = 2131559655;
			
			// aapt resource value: 0x7f0d04e8
			public const int nextLink = 2131559656;
			
			// aapt resource value: 0x7f0d04e9
			public const int nextToolbar = 2131559657;
			
			// aapt resource value: 0x7f0d04ea
			public const int nextToolbarImage = 2131559658;
			
			// aapt resource value: 0x7f0d04eb
			public const int noDomainButton = 2131559659;
			
			// aapt resource value: 0x7f0d04ec
			public const int notificationSwitch = 2131559660;
			
			// aapt resource value: 0x7f0d04ed
			public const int open_history = 2131559661;
			
			// aapt resource value: 0x7f0d04ee
			public const int open_search = 2131559662;
			
			// aapt resource value: 0x7f0d04ef
			public const int paginationImage = 2131559663;
			
			// aapt resource value: 0x7f0d04f0
			public const int pdfIcon = 2131559664;
			
			// aapt resource value: 0x7f0d04f1
			public const int physicalStatesField = 2131559665;
			
			// aapt resource value: 0x7f0d04f2
			public const int pictogramDesc = 2131559666;
			
			// aapt resource value: 0x7f0d04f3
			public const int position = 2131559667;
			
			// aapt resource value: 0x7f0d04f4
			public const int pressureField = 2131559668;
			
			// aapt resource value: 0x7f0d04f5
			public const int pressure_spinner = 2131559669;
			
			// aapt resource value: 0x7f0d04f6
			public const int previousButton = 2131559670;
			
			// aapt resource value: 0x7f0d04f7
			public const int previousLink = 2131559671;
			
			// aapt resource value: 0x7f0d04f8
			public const int privacypolicy = 2131559672;
			
			// aapt resource value: 0x7f0d04f9
			public const int productDescription = 2131559673;
			
			// aapt resource value: 0x7f0d04fa
			public const int product_name = 2131559674;
			
			// aapt resource value: 0x7f0d04fb
			public const int product_name_layout = 2131559675;
			
			// aapt resource value: 0x7f0d04fc
			public const int progressBarLoadingDocuments = 2131559676;
			
			// aapt resource value: 0x7f0d04fd
			public const int raSelectItem = 2131559677;
			
			// aapt resource value: 0x7f0d04fe
			public const int raStandardSize = 2131559678;
			
			// aapt resource value: 0x7f0d04ff
			public const int radMultipleChoiceOption = 2131559679;
			
			// aapt resource value: 0x7f0d0500
			public const int radioButton = 2131559680;
			
			// aapt resource value: 0x7f0d0501
			public const int radioLocation = 2131559681;
			
			// aapt resource value: 0x7f0d0502
			public const int rb_black = 2131559682;
			
			// aapt resource value: 0x7f0d0503
			public const int rb_color = 2131559683;
			
			// aapt resource value: 0x7f0d0504
			public const int rdoLocation = 2131559684;
			
			// aapt resource value: 0x7f0d0505
			public const int regulatoryformat_filter = 2131559685;
			
			// aapt resource value: 0x7f0d0506
			public const int removeButton = 2131559686;
			
			// aapt resource value: 0x7f0d0507
			public const int removeMsds = 2131559687;
			
			// aapt resource value: 0x7f0d0508
			public const int reorderPictogramsBtn = 2131559688;
			
			// aapt resource value: 0x7f0d0509
			public const int reset_btn = 2131559689;
			
			// aapt resource value: 0x7f0d050a
			public const int revisiondate_filter = 2131559690;
			
			// aapt resource value: 0x7f0d050b
			public const int rgtChkIcon = 2131559691;
			
			// aapt resource value: 0x7f0d050c
			public const int row_menu_arrow = 2131559692;
			
			// aapt resource value: 0x7f0d050d
			public const int rv_print_options = 2131559693;
			
			// aapt resource value: 0x7f0d050e
			public const int save_button = 2131559694;
			
			// aapt resource value: 0x7f0d050f
			public const int saving_progress = 2131559695;
			
			// aapt resource value: 0x7f0d0510
			public const int scan_actionbar = 2131559696;
			
			// aapt resource value: 0x7f0d0511
			public const int searchBar = 2131559697;
			
			// aapt resource value: 0x7f0d0512
			public const int searchBarClear = 2131559698;
			
			// aapt resource value: 0x7f0d0513
			public const int searchBar_toolbar = 2131559699;
			
			// aapt resource value: 0x7f0d0514
			public const int searchViewEdittext = 2131559700;
			
			// aapt resource value: 0x7f0d0515
			public const int searchViewToolbar = 2131559701;
			
			// aapt resource value: 0x7f0d0516
			public const int search_action_toolbar = 2131559702;
			
			// aapt resource value: 0x7f0d0517
			public const int search_keyword = 2131559703;
			
			// aapt resource value: 0x7f0d0518
			public const int selectCategory = 2131559704;
			
			// aapt resource value: 0x7f0d0519
			public const int selectLabelSizeList = 2131559705;
			
			// aapt resource value: 0x7f0d051a
			public const int select_all_btn = 2131559706;
			
			// aapt resource value: 0x7f0d051b
			public const int selectedCategoryText = 2131559707;
			
			// aapt resource value: 0x7f0d051c
			public const int selectedCount = 2131559708;
			
			// aapt resource value: 0x7f0d051d
			public const int selectedCountText = 2131559709;
			
			// aapt resource value: 0x7f0d051e
			public const int shareDocumentUrl = 2131559710;
			
			// aapt resource value: 0x7f0d051f
			public const int sort_by_filter_bar_text = 2131559711;
			
			// aapt resource value: 0x7f0d0520
			public const int sort_by_filter_listview = 2131559712;
			
			// aapt resource value: 0x7f0d0521
			public const int sort_filter = 2131559713;
			
			// aapt resource value: 0x7f0d0522
			public const int specificGravityField = 2131559714;
			
			// aapt resource value: 0x7f0d0523
			public const int spinner_font_sizes = 2131559715;
			
			// aapt resource value: 0x7f0d0524
			public const int status_spinner = 2131559716;
			
			// aapt resource value: 0x7f0d0525
			public const int storageBar = 2131559717;
			
			// aapt resource value: 0x7f0d0526
			public const int subTitleTextView = 2131559718;
			
			// aapt resource value: 0x7f0d0527
			public const int sub_value_text = 2131559719;
			
			// aapt resource value: 0x7f0d0528
			public const int swScanMode = 2131559720;
			
			// aapt resource value: 0x7f0d0529
			public const int switchNotification = 2131559721;
			
			// aapt resource value: 0x7f0d052a
			public const int switchWiFiOnly = 2131559722;
			
			// aapt resource value: 0x7f0d052b
			public const int table = 2131559723;
			
			// aapt resource value: 0x7f0d052c
			public const int tag_DocumentStatus = 2131559724;
			
			// aapt resource value: 0x7f0d052d
			public const int tag_ProductSaved = 2131559725;
			
			// aapt resource value: 0x7f0d052e
			public const int temperatureField = 2131559726;
			
			// aapt resource value: 0x7f0d052f
			public const int temperature_spinner = 2131559727;
			
			// aapt resource value: 0x7f0d0530
			public const int termsofuse = 2131559728;
			
			// aapt resource value: 0x7f0d0531
			public const int textOffline = 2131559729;
			
			// aapt resource value: 0x7f0d0532
			public const int textSubject = 2131559730;
			
			// aapt resource value: 0x7f0d0533
			public const int text_app_version = 2131559731;
			
			// aapt resource value: 0x7f0d0534
			public const int text_choose_from_gallery = 2131559732;
			
			// aapt resource value: 0x7f0d0535
			public const int text_delete_photo = 2131559733;
			
			// aapt resource value: 0x7f0d0536
			public const int text_take_photo = 2131559734;
			
			// aapt resource value: 0x7f0d0537
			public const int titleTextView = 2131559735;
			
			// aapt resource value: 0x7f0d0538
			public const int title_text = 2131559736;
			
			// aapt resource value: 0x7f0d0539
			public const int toolbarBottom = 2131559737;
			
			// aapt resource value: 0x7f0d053a
			public const int toolbar_connection = 2131559738;
			
			// aapt resource value: 0x7f0d053b
			public const int toolbar_connection_text = 2131559739;
			
			// aapt resource value: 0x7f0d053c
			public const int toolbar_nextprevious = 2131559740;
			
			// aapt resource value: 0x7f0d053d
			public const int topCardDivider = 2131559741;
			
			// aapt resource value: 0x7f0d053e
			public const int totalContainerCount = 2131559742;
			
			// aapt resource value: 0x7f0d053f
			public const int tradeSecretSwitch = 2131559743;
			
			// aapt resource value: 0x7f0d0540
			public const int tutorialNavigate = 2131559744;
			
			// aapt resource value: 0x7f0d0541
			public const int tutorialSkip = 2131559745;
			
			// aapt resource value: 0x7f0d0542
			public const int tutorialTitle = 2131559746;
			
			// aapt resource value: 0x7f0d0543
			public const int tutorialproductclassespager = 2131559747;
			
			// aapt resource value: 0x7f0d0544
			public const int tutorialtablayout = 2131559748;
			
			// aapt resource value: 0x7f0d0545
			public const int tvEightCharacter = 2131559749;
			
			// aapt resource value: 0x7f0d0546
			public const int tvOneLowerCase = 2131559750;
			
			// aapt resource value: 0x7f0d0547
			public const int tvOneUpperCase = 2131559751;
			
			// aapt resource value: 0x7f0d0548
			public const int tvReasonEightCharacter = 2131559752;
			
			// aapt resource value: 0x7f0d0549
			public const int tvReasonSpecialOrNumeric = 2131559753;
			
			// aapt resource value: 0x7f0d054a
			public const int tvScanCount = 2131559754;
			
			// aapt resource value: 0x7f0d054b
			public const int tv_no_ghs_label_message = 2131559755;
			
			// aapt resource value: 0x7f0d054c
			public const int txtAddToCollection = 2131559756;
			
			// aapt resource value: 0x7f0d054d
			public const int txtAveryStandardText = 2131559757;
			
			// aapt resource value: 0x7f0d054e
			public const int txtClone = 2131559758;
			
			// aapt resource value: 0x7f0d054f
			public const int txtContainerBarcode = 2131559759;
			
			// aapt resource value: 0x7f0d0550
			public const int txtContainerExpDate = 2131559760;
			
			// aapt resource value: 0x7f0d0551
			public const int txtContainerName = 2131559761;
			
			// aapt resource value: 0x7f0d0552
			public const int txtContainerStatus = 2131559762;
			
			// aapt resource value: 0x7f0d0553
			public const int txtDelete = 2131559763;
			
			// aapt resource value: 0x7f0d0554
			public const int txtFileName = 2131559764;
			
			// aapt resource value: 0x7f0d0555
			public const int txtLabelGhsId = 2131559765;
			
			// aapt resource value: 0x7f0d0556
			public const int txtLocationAncestorName = 2131559766;
			
			// aapt resource value: 0x7f0d0557
			public const int txtLocationRadio = 2131559767;
			
			// aapt resource value: 0x7f0d0558
			public const int txtMaterialName = 2131559768;
			
			// aapt resource value: 0x7f0d0559
			public const int txtMove = 2131559769;
			
			// aapt resource value: 0x7f0d055a
			public const int txtMultipleChoiceOption = 2131559770;
			
			// aapt resource value: 0x7f0d055b
			public const int txtName = 2131559771;
			
			// aapt resource value: 0x7f0d055c
			public const int txtNoLearningContent = 2131559772;
			
			// aapt resource value: 0x7f0d055d
			public const int txtOpenDocument = 2131559773;
			
			// aapt resource value: 0x7f0d055e
			public const int txtProductDetails = 2131559774;
			
			// aapt resource value: 0x7f0d055f
			public const int txtProductlocationname = 2131559775;
			
			// aapt resource value: 0x7f0d0560
			public const int txtRemoveFromCollection = 2131559776;
			
			// aapt resource value: 0x7f0d0561
			public const int txtSectionHeaderLabel = 2131559777;
			
			// aapt resource value: 0x7f0d0562
			public const int txtSizeInformation = 2131559778;
			
			// aapt resource value: 0x7f0d0563
			public const int txtStatus = 2131559779;
			
			// aapt resource value: 0x7f0d0564
			public const int txtViewTitle = 2131559780;
			
			// aapt resource value: 0x7f0d0565
			public const int unitOfMeasureCoachTextView = 2131559781;
			
			// aapt resource value: 0x7f0d0566
			public const int uom_spinner = 2131559782;
			
			// aapt resource value: 0x7f0d0567
			public const int usage_date_edittext = 2131559783;
			
			// aapt resource value: 0x7f0d0568
			public const int usage_date_layout = 2131559784;
			
			// aapt resource value: 0x7f0d0569
			public const int userName = 2131559785;
			
			// aapt resource value: 0x7f0d056a
			public const int value_text = 2131559786;
			
			// aapt resource value: 0x7f0d056b
			public const int vaporDensityField = 2131559787;
			
			// aapt resource value: 0x7f0d056c
			public const int viewDivider2 = 2131559788;
			
			// aapt resource value: 0x7f0d056d
			public const int view_actions = 2131559789;
			
			// aapt resource value: 0x7f0d056e
			public const int view_button = 2131559790;
			
			// aapt resource value: 0x7f0d056f
			public const int waste_textview = 2131559791;
			
			// aapt resource value: 0x7f0d0570
			public const int websiteGo = 2131559792;
			
			// aapt resource value: 0x7f0d0571
			public const int weight_in_pounds_edittext = 2131559793;
			
			// aapt resource value: 0x7f0d0572
			public const int weight_in_pounds_layout = 2131559794;
		}
		
		public partial class Layout {
			


			// aapt resource value: 0x7F030171
			public const int product_details = 2130903409;
			// aapt resource value: 0x7F030170
			public const int products = 2130903408;
			// aapt resource value: 0x7f030104
			public const int AddEditInventoryDataDialogFragment = 2130903300;
			
			// aapt resource value: 0x7f030105
			public const int ContainerScanHistoryCardView = 2130903301;
			
			// aapt resource value: 0x7f030106
			public const int ContainerStatus_BottomSheet = 2130903302;
			
			// aapt resource value: 0x7f030107
			public const int CopyrightActivity = 2130903303;
			
			// aapt resource value: 0x7f030108
			public const int DocumentSummary = 2130903304;
			
			// aapt resource value: 0x7f030109
			public const int DomainLogin = 2130903305;
			
			// aapt resource value: 0x7f03010a
			public const int EbinderFilterLayout = 2130903306;
			
			// aapt resource value: 0x7f03010b
			public const int EvveDorSearchView = 2130903307;
			
			// aapt resource value: 0x7f03010c
			public const int FilterListItem = 2130903308;
			
			// aapt resource value: 0x7f03010d
			public const int HelpContent = 2130903309;
			
			// aapt resource value: 0x7f03010e
			public const int HelpContent_NoIcon = 2130903310;
			
			// aapt resource value: 0x7f03010f
			public const int ItemBasicListCard = 2130903311;
			
			// aapt resource value: 0x7f030110
			public const int ItemCheckboxCard = 2130903312;
			
			// aapt resource value: 0x7f030111
			public const int ItemContainerCard = 2130903313;
			
			// aapt resource value: 0x7f030112
			public const int ItemImageCard = 2130903314;
			
			// aapt resource value: 0x7f030113
			public const int ItemNullResult = 2130903315;
			
			// aapt resource value: 0x7f030114
			public const int Labels_4_SelectGhsPictograms = 2130903316;
			
			// aapt resource value: 0x7f030115
			public const int Labels_5_SelectLabelSize = 2130903317;
			
			// aapt resource value: 0x7f030116
			public const int ListLocations = 2130903318;
			
			// aapt resource value: 0x7f030117
			public const int ListLocationsRadio = 2130903319;
			
			// aapt resource value: 0x7f030118
			public const int NavigationDrawer = 2130903320;
			
			// aapt resource value: 0x7f030119
			public const int NullResultCardView = 2130903321;
			
			// aapt resource value: 0x7f03011a
			public const int PhysicalList = 2130903322;
			
			// aapt resource value: 0x7f03011b
			public const int PrivacyPolicy = 2130903323;
			
			// aapt resource value: 0x7f03011c
			public const int ScanHistoryCardView = 2130903324;
			
			// aapt resource value: 0x7f03011d
			public const int ScanningLayout = 2130903325;
			
			// aapt resource value: 0x7f03011e
			public const int SearchBarEbinderLayout = 2130903326;
			
			// aapt resource value: 0x7f03011f
			public const int Summaryheader = 2130903327;
			
			// aapt resource value: 0x7f030120
			public const int TutorialLayout = 2130903328;
			
			// aapt resource value: 0x7f030121
			public const int TutorialViewFive = 2130903329;
			
			// aapt resource value: 0x7f030122
			public const int TutorialViewFour = 2130903330;
			
			// aapt resource value: 0x7f030123
			public const int TutorialViewOne = 2130903331;
			
			// aapt resource value: 0x7f030124
			public const int TutorialViewThree = 2130903332;
			
			// aapt resource value: 0x7f030125
			public const int TutorialViewTwo = 2130903333;
			
			// aapt resource value: 0x7f030126
			public const int ViewCustomSection = 2130903334;
			
			// aapt resource value: 0x7f030127
			public const int ViewHolderApprovalWorkFlowMultipleChoice = 2130903335;
			
			// aapt resource value: 0x7f030128
			public const int ViewHolderApprovalWorkFlowParagraph = 2130903336;
			
			// aapt resource value: 0x7f030129
			public const int ViewHolderAttachedFiles = 2130903337;
			
			// aapt resource value: 0x7f03012a
			public const int bottom_sheet_more = 2130903338;
			
			// aapt resource value: 0x7f03012b
			public const int cardcontainercollection = 2130903339;
			
			// aapt resource value: 0x7f03012c
			public const int cellcontainersearchfiltercheckbox = 2130903340;
			
			// aapt resource value: 0x7f03012d
			public const int cellcontainersearchfilterheader = 2130903341;
			
			// aapt resource value: 0x7f03012e
			public const int cellcontainersearchfiltersingleselection = 2130903342;
			
			// aapt resource value: 0x7f03012f
			public const int cellcontainersearchfiltersubvalue = 2130903343;
			
			// aapt resource value: 0x7f030130
			public const int cellcontainersearchfiltertitle = 2130903344;
			
			// aapt resource value: 0x7f030131
			public const int cellcontainersearchfiltervalue = 2130903345;
			
			// aapt resource value: 0x7f030132
			public const int cellgenericlistnullresultsnormal = 2130903346;
			
			// aapt resource value: 0x7f030133
			public const int change_photo_dialog = 2130903347;
			
			// aapt resource value: 0x7f030134
			public const int collections_card_item = 2130903348;
			
			// aapt resource value: 0x7f030135
			public const int container_list_row = 2130903349;
			
			// aapt resource value: 0x7f030136
			public const int container_management_fragment = 2130903350;
			
			// aapt resource value: 0x7f030137
			public const int diagram5163_item = 2130903351;
			
			// aapt resource value: 0x7f030138
			public const int diagram5168_item = 2130903352;
			
			// aapt resource value: 0x7f030139
			public const int diagram6579_item = 2130903353;
			
			// aapt resource value: 0x7f03013a
			public const int diagram6871_item = 2130903354;
			
			// aapt resource value: 0x7f03013b
			public const int dialog_location_status = 2130903355;
			
			// aapt resource value: 0x7f03013c
			public const int dialog_multiplechoice = 2130903356;
			
			// aapt resource value: 0x7f03013d
			public const int dialog_update_password = 2130903357;
			
			// aapt resource value: 0x7f03013e
			public const int ebinder = 2130903358;
			
			// aapt resource value: 0x7f03013f
			public const int ebinder_details_row_cell = 2130903359;
			
			// aapt resource value: 0x7f030140
			public const int ebinder_groups_modal_dialog = 2130903360;
			
			// aapt resource value: 0x7f030141
			public const int ebinder_locations_modal_dialog = 2130903361;
			
			// aapt resource value: 0x7f030142
			public const int ebinder_product_item = 2130903362;
			
			// aapt resource value: 0x7f030143
			public const int ebinder_sort_by_filter = 2130903363;
			
			// aapt resource value: 0x7f030144
			public const int evvedor_search_filter_menu_item = 2130903364;
			
			// aapt resource value: 0x7f030145
			public const int evvedor_search_itemview = 2130903365;
			
			// aapt resource value: 0x7f030146
			public const int evvedor_search_itemview_readonly = 2130903366;
			
			// aapt resource value: 0x7f030147
			public const int fragment_ghs_label_other_information = 2130903367;
			
			// aapt resource value: 0x7f030148
			public const int fragment_ghs_label_print_options = 2130903368;
			
			// aapt resource value: 0x7f030149
			public const int fragment_no_ghs_pictograms = 2130903369;
			
			// aapt resource value: 0x7f03014a
			public const int generate_labels_row_cell = 2130903370;
			
			// aapt resource value: 0x7f03014b
			public const int generic_null_result = 2130903371;
			
			// aapt resource value: 0x7f03014c
			public const int ghs_pictogram_list_row = 2130903372;
			
			// aapt resource value: 0x7f03014d
			public const int ghsfragmentcontainer = 2130903373;
			
			// aapt resource value: 0x7f03014e
			public const int incompletedownloadprod = 2130903374;
			
			// aapt resource value: 0x7f03014f
			public const int inventory_record_row = 2130903375;
			
			// aapt resource value: 0x7f030150
			public const int label_container_select_data_fields = 2130903376;
			
			// aapt resource value: 0x7f030151
			public const int label_size_list_item = 2130903377;
			
			// aapt resource value: 0x7f030152
			public const int layout_sheet_container_more_actions = 2130903378;
			
			// aapt resource value: 0x7f030153
			public const int list_item_cell_container_title = 2130903379;
			
			// aapt resource value: 0x7f030154
			public const int list_item_cell_info = 2130903380;
			
			// aapt resource value: 0x7f030155
			public const int list_item_cell_move_container = 2130903381;
			
			// aapt resource value: 0x7f030156
			public const int list_item_cell_note_header_title = 2130903382;
			
			// aapt resource value: 0x7f030157
			public const int list_item_cell_other_version = 2130903383;
			
			// aapt resource value: 0x7f030158
			public const int list_item_document = 2130903384;
			
			// aapt resource value: 0x7f030159
			public const int list_item_ebinder = 2130903385;
			
			// aapt resource value: 0x7f03015a
			public const int list_item_inventory_row_image = 2130903386;
			
			// aapt resource value: 0x7f03015b
			public const int list_item_location_row_radio_button = 2130903387;
			
			// aapt resource value: 0x7f03015c
			public const int list_item_row_radio_button = 2130903388;
			
			// aapt resource value: 0x7f03015d
			public const int multi_select_list_view_header_layout = 2130903389;
			
			// aapt resource value: 0x7f03015e
			public const int my_multiple_choice_options_listview = 2130903390;
			
			// aapt resource value: 0x7f03015f
			public const int navbar_item = 2130903391;
			
			// aapt resource value: 0x7f030160
			public const int no_scanhistory_container = 2130903392;
			
			// aapt resource value: 0x7f030161
			public const int null_product_list = 2130903393;
			
			// aapt resource value: 0x7f030162
			public const int nullresult_itemview = 2130903394;
			
			// aapt resource value: 0x7f030163
			public const int password_format_error_message = 2130903395;
			
			// aapt resource value: 0x7f030164
			public const int recent_search = 2130903396;
			
			// aapt resource value: 0x7f030165
			public const int row_location = 2130903397;
			
			// aapt resource value: 0x7f030166
			public const int row_multiple_location = 2130903398;
			
			// aapt resource value: 0x7f030167
			public const int row_product_group = 2130903399;
			
			// aapt resource value: 0x7f030168
			public const int row_scan_container = 2130903400;
			
			// aapt resource value: 0x7f030169
			public const int row_scan_history_container = 2130903401;
			
			// aapt resource value: 0x7f03016a
			public const int row_scan_product = 2130903402;
			
			// aapt resource value: 0x7f03016b
			public const int select_datafield_card_list_row = 2130903403;
			
			// aapt resource value: 0x7f03016c
			public const int select_datafield_subitems_card_list_row = 2130903404;
			
			// aapt resource value: 0x7f03016d
			public const int selected_label_row_item = 2130903405;
			
			// aapt resource value: 0x7f03016e
			public const int tabSettings = 2130903406;
			
			// aapt resource value: 0x7f03016f
			public const int tabSettingsLegacy = 2130903407;
		}
		
		public partial class Menu {
			
			// aapt resource value: 0x7f10001b
			public const int AddContainerModifyContainer = 2131755035;
			
			// aapt resource value: 0x7f10001c
			public const int ab_search_menu = 2131755036;
			
			// aapt resource value: 0x7f10001d
			public const int action_menu = 2131755037;
			
			// aapt resource value: 0x7f10001e
			public const int add_ebinder_menu = 2131755038;
			
			// aapt resource value: 0x7f10001f
			public const int categories = 2131755039;
			
			// aapt resource value: 0x7f100020
			public const int connection_menu = 2131755040;
			
			// aapt resource value: 0x7f100021
			public const int connection_toolbar_menu = 2131755041;
			
			// aapt resource value: 0x7f100022
			public const int connectionbar = 2131755042;
			
			// aapt resource value: 0x7f100023
			public const int connectivity = 2131755043;
			
			// aapt resource value: 0x7f100024
			public const int container_management_bottom_padded_nav_menu = 2131755044;
			
			// aapt resource value: 0x7f100025
			public const int document_categories = 2131755045;
			
			// aapt resource value: 0x7f100026
			public const int document_list_toolbar = 2131755046;
			
			// aapt resource value: 0x7f100027
			public const int document_summary_overflow_menu = 2131755047;
			
			// aapt resource value: 0x7f100028
			public const int ebinder_action_toolbar = 2131755048;
			
			// aapt resource value: 0x7f100029
			public const int evvedor_search_filter = 2131755049;
			
			// aapt resource value: 0x7f10002a
			public const int free_trial_menu = 2131755050;
			
			// aapt resource value: 0x7f10002b
			public const int label_bottom_pagination_toolbar_menu = 2131755051;
			
			// aapt resource value: 0x7f10002c
			public const int main = 2131755052;
			
			// aapt resource value: 0x7f10002d
			public const int menu_account = 2131755053;
			
			// aapt resource value: 0x7f10002e
			public const int menu_popup = 2131755054;
			
			// aapt resource value: 0x7f10002f
			public const int next_menu = 2131755055;
			
			// aapt resource value: 0x7f100030
			public const int scan_menu = 2131755056;
			
			// aapt resource value: 0x7f100031
			public const int scan_menu_bottom = 2131755057;
			
			// aapt resource value: 0x7f100032
			public const int sds_footer_menu = 2131755058;
			
			// aapt resource value: 0x7f100033
			public const int search_toolbar_menu = 2131755059;
			
			// aapt resource value: 0x7f100034
			public const int toolbar_connection_menu = 2131755060;
			
			// aapt resource value: 0x7f100035
			public const int tutorialbuttons = 2131755061;
		}
		
		public partial class String {
			
			// aapt resource value: 0x7f0e01c8
			public const int dialogDefaultPositiveButton = 2131624392;
			
			// aapt resource value: 0x7f0e01c9
			public const int ebinder_document_id = 2131624393;
			
			// aapt resource value: 0x7f0e01ca
			public const int editcontainer_record_data_weight_in_pounds_label = 2131624394;
			
			// aapt resource value: 0x7f0e01cb
			public const int internetNotDetectedMessage = 2131624395;
			
			// aapt resource value: 0x7f0e01cc
			public const int internetNotDetectedtitle = 2131624396;
			
			// aapt resource value: 0x7f0e01cd
			public const int item_id = 2131624397;
			
			// aapt resource value: 0x7f0e01ce
			public const int library_id = 2131624398;
			
			// aapt resource value: 0x7f0e01cf
			public const int pdf_icon_tag = 2131624399;
			
			// aapt resource value: 0x7f0e01d0
			public const int print_option = 2131624400;
			
			// aapt resource value: 0x7f0e01d1
			public const int print_options_black_white = 2131624401;
			
			// aapt resource value: 0x7f0e01d2
			public const int print_options_color = 2131624402;
			
			// aapt resource value: 0x7f0e01d3
			public const int selected_ebinder_banned_tag = 2131624403;
			
			// aapt resource value: 0x7f0e01d4
			public const int selected_ebinder_card_tag = 2131624404;
			
			// aapt resource value: 0x7f0e01d5
			public const int selected_ebinder_radio_tag = 2131624405;
			
			// aapt resource value: 0x7f0e01d6
			public const int tag_name = 2131624406;
			
			// aapt resource value: 0x7f0e01d7
			public const int update_password_dialog_message = 2131624407;
			
			// aapt resource value: 0x7f0e01d8
			public const int update_password_dialog_title = 2131624408;
			
			// aapt resource value: 0x7f0e01d9
			public const int use_custom_calculation = 2131624409;
			
			// aapt resource value: 0x7f0e01da
			public const int use_system_calculation = 2131624410;
			
			// aapt resource value: 0x7f0e01db
			public const int weight_in_pounds_prompt = 2131624411;
		}
		
		public partial class Style {
			
			// aapt resource value: 0x7f0f0000
			public const int SnackbarStyle = 2131689472;
		}
	}
}
#pragma warning restore 1591
