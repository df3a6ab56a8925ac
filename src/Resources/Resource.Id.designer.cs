#pragma warning disable 1591

namespace EvveDor.Mobile.SydneyAndroid {
	public partial class Resource {
		
		public partial class Id {
			
			public const int ALT = 2131558524;
			
			public const int AddInventoryDataButton = 2131558838;
			
			public const int AddPhoto = 2131558749;
			
			public const int AddPhotoLayout = 2131558748;
			
			public const int AddToEbinderToolbar = 2131559064;
			
			public const int CTRL = 2131558525;
			
			public const int CollectionDescLayout = 2131558606;
			
			public const int FUNCTION = 2131558526;
			
			public const int InEbinderIcon = 2131559122;
			
			public const int InvenotryDataRecordCardView = 2131559015;
			
			public const int InventoryDataAddButton = 2131558680;
			
			public const int InventoryDataAmountRemainingInputLayout = 2131558672;
			
			public const int InventoryDataAmountRemainingLabel = 2131559016;
			
			public const int InventoryDataAmountRemainingValue = 2131559017;
			
			public const int InventoryDataCancelButton = 2131558679;
			
			public const int InventoryDataDelete = 2131559022;
			
			public const int InventoryDataHeader = 2131558837;
			
			public const int InventoryDataPopUpAmountRemainingEditText = 2131558673;
			
			public const int InventoryDataPopUpWeightInPoundsEditText = 2131558677;
			
			public const int InventoryDataRecyclerView = 2131558839;
			
			public const int InventoryDataUsageDateEditText = 2131558675;
			
			public const int InventoryDataUsageDateInputLayout = 2131558674;
			
			public const int InventoryDataUsageDateLabel = 2131559018;
			
			public const int InventoryDataUsageDateValue = 2131559019;
			
			public const int InventoryDataUsageOverrideCalculationButton = 2131558678;
			
			public const int InventoryDataWeightInPoundsInputLayout = 2131558676;
			
			public const int InventoryDataWeightInPoundsLabel = 2131559020;
			
			public const int InventoryDataWeightInPoundsValue = 2131559021;
			
			public const int IsArchivedIcon = 2131559121;
			
			public const int IsGhsIcon = 2131559123;
			
			public const int META = 2131558527;
			
			public const int NineOFieldsLayout = 2131558638;
			
			public const int NotificationToggle = 2131559298;
			
			public const int PressureLayout = 2131558826;
			
			public const int SHIFT = 2131558528;
			
			public const int SYM = 2131558529;
			
			public const int StatusFilter = 2131558890;
			
			public const int accept = 2131559334;
			
			public const int accessibility_action_clickable_span = 2131558428;
			
			public const int accessibility_custom_action_0 = 2131558429;
			
			public const int accessibility_custom_action_1 = 2131558430;
			
			public const int accessibility_custom_action_10 = 2131558431;
			
			public const int accessibility_custom_action_11 = 2131558432;
			
			public const int accessibility_custom_action_12 = 2131558433;
			
			public const int accessibility_custom_action_13 = 2131558434;
			
			public const int accessibility_custom_action_14 = 2131558435;
			
			public const int accessibility_custom_action_15 = 2131558436;
			
			public const int accessibility_custom_action_16 = 2131558437;
			
			public const int accessibility_custom_action_17 = 2131558438;
			
			public const int accessibility_custom_action_18 = 2131558439;
			
			public const int accessibility_custom_action_19 = 2131558440;
			
			public const int accessibility_custom_action_2 = 2131558441;
			
			public const int accessibility_custom_action_20 = 2131558442;
			
			public const int accessibility_custom_action_21 = 2131558443;
			
			public const int accessibility_custom_action_22 = 2131558444;
			
			public const int accessibility_custom_action_23 = 2131558445;
			
			public const int accessibility_custom_action_24 = 2131558446;
			
			public const int accessibility_custom_action_25 = 2131558447;
			
			public const int accessibility_custom_action_26 = 2131558448;
			
			public const int accessibility_custom_action_27 = 2131558449;
			
			public const int accessibility_custom_action_28 = 2131558450;
			
			public const int accessibility_custom_action_29 = 2131558451;
			
			public const int accessibility_custom_action_3 = 2131558452;
			
			public const int accessibility_custom_action_30 = 2131558453;
			
			public const int accessibility_custom_action_31 = 2131558454;
			
			public const int accessibility_custom_action_4 = 2131558455;
			
			public const int accessibility_custom_action_5 = 2131558456;
			
			public const int accessibility_custom_action_6 = 2131558457;
			
			public const int accessibility_custom_action_7 = 2131558458;
			
			public const int accessibility_custom_action_8 = 2131558459;
			
			public const int accessibility_custom_action_9 = 2131558460;
			
			public const int account = 2131559313;
			
			public const int achievedFilter = 2131558898;
			
			public const int action0 = 2131559088;
			
			public const int actionToolbar = 2131558722;
			
			public const int action_bar = 2131558579;
			
			public const int action_bar_activity_content = 2131558418;
			
			public const int action_bar_container = 2131558578;
			
			public const int action_bar_root = 2131558574;
			
			public const int action_bar_spinner = 2131558419;
			
			public const int action_bar_subtitle = 2131558544;
			
			public const int action_bar_title = 2131558543;
			
			public const int action_container = 2131559085;
			
			public const int action_context_bar = 2131558580;
			
			public const int action_divider = 2131559092;
			
			public const int action_image = 2131559086;
			
			public const int action_menu_divider = 2131558420;
			
			public const int action_menu_presenter = 2131558421;
			
			public const int action_mode_bar = 2131558576;
			
			public const int action_mode_bar_stub = 2131558575;
			
			public const int action_mode_close_button = 2131558545;
			
			public const int action_search = 2131559377;
			
			public const int action_text = 2131559087;
			
			public const int action_websearch = 2131559356;
			
			public const int actions = 2131559101;
			
			public const int active = 2131558712;
			
			public const int activeButton = 2131559039;
			
			public const int activity_chooser_view_content = 2131558546;
			
			public const int activity_header = 2131559209;
			
			public const int @add = 2131558504;
			
			public const int addContainer = 2131558603;
			
			public const int addContainerActionToolbar = 2131558602;
			
			public const int addContainerMenu = 2131559354;
			
			public const int addContainerToolbar = 2131558777;
			
			public const int addNewContainerType = 2131558619;
			
			public const int addToCollection = 2131559055;
			
			public const int addToEbinderBtn = 2131558682;
			
			public const int addToEbinderToolbar = 2131558681;
			
			public const int addedToEbinder = 2131559220;
			
			public const int addedToEbinderField = 2131559219;
			
			public const int addedToEbinderLayout = 2131559218;
			
			public const int addedToEbinderView = 2131559221;
			
			public const int addedToQueue = 2131559224;
			
			public const int addedToQueueField = 2131559223;
			
			public const int addedToQueueLayout = 2131559222;
			
			public const int addedToQueueView = 2131559225;
			
			public const int alertMessage = 2131559082;
			
			public const int alertTitle = 2131558565;
			
			public const int all = 2131558538;
			
			public const int allButton = 2131559038;
			
			public const int allCategory = 2131559364;
			
			public const int always = 2131558530;
			
			public const int answer = 2131559332;
			
			public const int answer_layout = 2131559331;
			
			public const int appVersion = 2131559301;
			
			public const int appVersionLayout = 2131559299;
			
			public const int appVersionTitle = 2131559300;
			
			public const int appVersionView = 2131558948;
			
			public const int archievedFilterText = 2131558899;
			
			public const int @async = 2131558539;
			
			public const int auto = 2131558482;
			
			public const int availableCollectionText = 2131558600;
			
			public const int bannedIcon = 2131558873;
			
			public const int bannedLabel = 2131559226;
			
			public const int barcode = 2131558630;
			
			public const int barcodeData = 2131558631;
			
			public const int barcodeId = 2131558754;
			
			public const int barcodeIdTitle = 2131558753;
			
			public const int barcodeLayout = 2131558819;
			
			public const int barcodeSearch = 2131559238;
			
			public const int barcodeTitle = 2131558785;
			
			public const int basicListLayout = 2131559033;
			
			public const int beginning = 2131558522;
			
			public const int blocking = 2131558540;
			
			public const int blueButtonBtnMenu = 2131559357;
			
			public const int bodyScroller = 2131559124;
			
			public const int bottom = 2131558486;
			
			public const int bottomToolbar = 2131559233;
			
			public const int browser_actions_header_text = 2131558690;
			
			public const int browser_actions_menu_item_icon = 2131558692;
			
			public const int browser_actions_menu_item_text = 2131558693;
			
			public const int browser_actions_menu_items = 2131558691;
			
			public const int browser_actions_menu_view = 2131558689;
			
			public const int buttonPanel = 2131558552;
			
			public const int c = 2131558831;
			
			public const int cancel = 2131558914;
			
			public const int cancel_action = 2131559089;
			
			public const int cardBody = 2131558725;
			
			public const int cardBodyFrame = 2131559135;
			
			public const int cardDivider = 2131559270;
			
			public const int cardRecyclerView = 2131558601;
			
			public const int cardTypeId = 2131558783;
			
			public const int cardViewRelative = 2131558855;
			
			public const int carddivider = 2131558598;
			
			public const int carddivider2 = 2131558830;
			
			public const int carddivider3 = 2131558833;
			
			public const int carddividerTop = 2131559252;
			
			public const int casNo = 2131558879;
			
			public const int casNoField = 2131559163;
			
			public const int casNoLayout = 2131559162;
			
			public const int casNoText = 2131558878;
			
			public const int casNoView = 2131559164;
			
			public const int categoryButton = 2131558910;
			
			public const int categoryLayout = 2131558908;
			
			public const int categoryText = 2131558909;
			
			public const int center = 2131558480;
			
			public const int center_horizontal = 2131558487;
			
			public const int center_vertical = 2131558488;
			
			public const int changeStatus = 2131559054;
			
			public const int checkbox = 2131558572;
			
			public const int checkboxToggle = 2131559363;
			
			public const int @checked = 2131559348;
			
			public const int chkboxLayout = 2131558759;
			
			public const int choosePhoto = 2131558711;
			
			public const int chronometer = 2131559097;
			
			public const int clip_horizontal = 2131558535;
			
			public const int clip_vertical = 2131558536;
			
			public const int clone = 2131558765;
			
			public const int cloneContainer = 2131559360;
			
			public const int coachText = 2131558770;
			
			public const int coachTextView = 2131559256;
			
			public const int collapseActionView = 2131558531;
			
			public const int collectionDesc = 2131558607;
			
			public const int collectionName = 2131558605;
			
			public const int collectionNameLayout = 2131558604;
			
			public const int collectionsCard = 2131558724;
			
			public const int collectionsCountLayout = 2131558599;
			
			public const int company = 2131559323;
			
			public const int companyLayout = 2131559321;
			
			public const int companyLink = 2131559319;
			
			public const int companyLinkCoach = 2131558732;
			
			public const int companyLinkLayout = 2131559318;
			
			public const int companyLinkURL = 2131558733;
			
			public const int companyLinkView = 2131559320;
			
			public const int companyTitle = 2131559322;
			
			public const int connectionText = 2131558736;
			
			public const int connectionText2 = 2131558737;
			
			public const int connectionToolbar = 2131558734;
			
			public const int connectionToolbarLayout = 2131558735;
			
			public const int container = 2131558843;
			
			public const int containerAction = 2131558762;
			
			public const int containerBarcode = 2131558786;
			
			public const int containerCard = 2131558747;
			
			public const int containerCount = 2131558727;
			
			public const int containerCountData = 2131558617;
			
			public const int containerCountField = 2131558616;
			
			public const int containerCountLayout = 2131558806;
			
			public const int containerCountTitle = 2131558726;
			
			public const int containerData = 2131558609;
			
			public const int containerDetailsList = 2131558761;
			
			public const int containerExpirationDate = 2131558797;
			
			public const int containerIcon = 2131559024;
			
			public const int containerImage = 2131558769;
			
			public const int containerImageLayout = 2131558768;
			
			public const int containerItemLayout = 2131558794;
			
			public const int containerLocation = 2131558612;
			
			public const int containerLocationLayout = 2131558610;
			
			public const int containerLocationTitle = 2131558611;
			
			public const int containerLocationView = 2131558613;
			
			public const int containerMgmtCardView = 2131558715;
			
			public const int containerName = 2131558750;
			
			public const int containerNameData = 2131558615;
			
			public const int containerNameField = 2131558614;
			
			public const int containerNameLayout = 2131558803;
			
			public const int containerOwnerFNamelbl = 2131558639;
			
			public const int containerOwnerFirstName = 2131558640;
			
			public const int containerOwnerLNamelbl = 2131558641;
			
			public const int containerOwnerLastName = 2131558642;
			
			public const int containerQuantity = 2131558796;
			
			public const int containerQuantityHeader = 2131558795;
			
			public const int containerResultCount = 2131558775;
			
			public const int containerScanCard = 2131558778;
			
			public const int containerSizeData = 2131558623;
			
			public const int containerSizeField = 2131558622;
			
			public const int containerStatus = 2131558752;
			
			public const int containerStatusList = 2131558799;
			
			public const int containerStatusTitle = 2131558751;
			
			public const int containerTitle = 2131558780;
			
			public const int containerTypeField = 2131558618;
			
			public const int containerTypeSpinner = 2131558620;
			
			public const int container_count_coach_text = 2131558812;
			
			public const int container_type_coach_text = 2131558809;
			
			public const int container_uom_coach_text = 2131558814;
			
			public const int content = 2131558568;
			
			public const int contentFrame = 2131559347;
			
			public const int contentPanel = 2131558555;
			
			public const int coordinator = 2131558844;
			
			public const int copyRight = 2131559303;
			
			public const int copyRightLayout = 2131559302;
			
			public const int copyRightView = 2131559304;
			
			public const int countTitle = 2131558788;
			
			public const int createNewBtn = 2131558597;
			
			public const int createdBy = 2131558731;
			
			public const int createdByTitle = 2131558730;
			
			public const int currentPassword = 2131558697;
			
			public const int currentPassword_layout = 2131558696;
			
			public const int custom = 2131558562;
			
			public const int custom1 = 2131559183;
			
			public const int custom1Field = 2131559182;
			
			public const int custom1Layout = 2131559181;
			
			public const int custom1View = 2131559184;
			
			public const int custom2 = 2131559187;
			
			public const int custom2Field = 2131559186;
			
			public const int custom2Layout = 2131559185;
			
			public const int custom2View = 2131559188;
			
			public const int customField = 2131558647;
			
			public const int customField1Lbl = 2131558643;
			
			public const int customField2Lbl = 2131558645;
			
			public const int customFieldData = 2131558648;
			
			public const int customFieldOne = 2131558644;
			
			public const int customFieldOneLayout = 2131558824;
			
			public const int customFieldTwo = 2131558646;
			
			public const int customFieldTwoLayout = 2131558825;
			
			public const int customLabelLbl = 2131558929;
			
			public const int customLabelSizeLbl = 2131558930;
			
			public const int customModule = 2131559367;
			
			public const int customOne = 2131559365;
			
			public const int customPanel = 2131558561;
			
			public const int customSearchLayout = 2131558911;
			
			public const int customTwo = 2131559366;
			
			public const int dataFieldCoachText = 2131559258;
			
			public const int dataFieldSizeText = 2131559129;
			
			public const int dataFieldsCard = 2131559251;
			
			public const int dataFieldsCountView = 2131559255;
			
			public const int dataFieldsRecycler = 2131559259;
			
			public const int dateCreated = 2131558729;
			
			public const int dateCreatedTitle = 2131558728;
			
			public const int decline = 2131559335;
			
			public const int decor_content_parent = 2131558577;
			
			public const int default_activity_button = 2131558549;
			
			public const int delete = 2131558763;
			
			public const int deleteContainer = 2131559358;
			
			public const int deleteMyContent = 2131559292;
			
			public const int deletePhoto = 2131558709;
			
			public const int description = 2131559075;
			
			public const int design_bottom_sheet = 2131558846;
			
			public const int design_menu_item_action_area = 2131558851;
			
			public const int design_menu_item_action_area_stub = 2131558850;
			
			public const int design_menu_item_text = 2131558849;
			
			public const int design_navigation_view = 2131558848;
			
			public const int detialsList = 2131559137;
			
			public const int dialog_button = 2131558840;
			
			public const int disableHome = 2131558514;
			
			public const int disclaimerNote1 = 2131559007;
			
			public const int disclaimerNote2 = 2131559008;
			
			public const int disclaimerNote3 = 2131559009;
			
			public const int documentActions = 2131558861;
			
			public const int documentDetailsList = 2131558853;
			
			public const int documentId = 2131559199;
			
			public const int documentIdField = 2131559198;
			
			public const int documentIdLayout = 2131559197;
			
			public const int documentIdView = 2131559200;
			
			public const int domainname = 2131558864;
			
			public const int doneScanning = 2131559234;
			
			public const int downloadButton = 2131558858;
			
			public const int downloadOptionsText = 2131559293;
			
			public const int downloadWifiText = 2131559294;
			
			public const int drawer_layout = 2131559079;
			
			public const int eBinderSortBy = 2131558915;
			
			public const int ebinderCard = 2131558869;
			
			public const int ebinderItemChk = 2131558872;
			
			public const int ebinderItemChkLayout = 2131558870;
			
			public const int ebinderItemRadio = 2131558871;
			
			public const int ebinderStorage = 2131559289;
			
			public const int ebinderStorageBar = 2131559288;
			
			public const int edit = 2131559053;
			
			public const int edit_query = 2131558581;
			
			public const int editcontainer = 2131559359;
			
			public const int email = 2131558745;
			
			public const int email_layout = 2131558744;
			
			public const int end = 2131558481;
			
			public const int endDate = 2131558634;
			
			public const int endDateData = 2131558635;
			
			public const int endDateLayout = 2131558817;
			
			public const int end_padder = 2131559103;
			
			public const int enterAlways = 2131558474;
			
			public const int enterAlwaysCollapsed = 2131558475;
			
			public const int excludeFromRegulatoryReporting = 2131558832;
			
			public const int excluderegulatoryFormat = 2131558660;
			
			public const int exitUntilCollapsed = 2131558476;
			
			public const int expDate = 2131558758;
			
			public const int expDateLayout = 2131558818;
			
			public const int expDateTitle = 2131558757;
			
			public const int expand_activities_button = 2131558547;
			
			public const int expanded_menu = 2131558571;
			
			public const int expirationDate = 2131558636;
			
			public const int expirationDateData = 2131558637;
			
			public const int feedbackCategorySpinner = 2131558923;
			
			public const int feedbackMessage = 2131558924;
			
			public const int fill = 2131558503;
			
			public const int fill_horizontal = 2131558537;
			
			public const int fill_vertical = 2131558489;
			
			public const int filled = 2131558510;
			
			public const int filterBtn = 2131558718;
			
			public const int filterByArchieved = 2131559371;
			
			public const int filterByGroup = 2131559370;
			
			public const int filterByLocation = 2131559368;
			
			public const int filterByLocationStatus = 2131559369;
			
			public const int filterByOfflineProducts = 2131559372;
			
			public const int filtersLayout = 2131558883;
			
			public const int filtersList = 2131558767;
			
			public const int firstName = 2131558741;
			
			public const int firstname_layout = 2131558740;
			
			public const int @fixed = 2131558501;
			
			public const int flashLight = 2131559046;
			
			public const int fontSizeDivider = 2131559131;
			
			public const int fontSizeSpinner = 2131559130;
			
			public const int forever = 2131558541;
			
			public const int forgotPassword = 2131559044;
			
			public const int fragmentContainer = 2131559051;
			
			public const int freeStorage = 2131559291;
			
			public const int freeStorageBar = 2131559290;
			
			public const int freeText = 2131558885;
			
			public const int fromDivider = 2131558791;
			
			public const int fromTxt = 2131558789;
			
			public const int gas = 2131558662;
			
			public const int generateLabelToolbar = 2131558933;
			
			public const int generateLabelsTopic = 2131558968;
			
			public const int generateLabelsTopicLayout = 2131558967;
			
			public const int getStarted = 2131559339;
			
			public const int ghost_view = 2131558408;
			
			public const int ghost_view_holder = 2131558409;
			
			public const int ghsContainerList = 2131558932;
			
			public const int ghsImageFour = 2131558939;
			
			public const int ghsImageOne = 2131558936;
			
			public const int ghsImageThree = 2131558938;
			
			public const int ghsImageTwo = 2131558937;
			
			public const int ghsPictogramCoachText = 2131559273;
			
			public const int ghsPictogramView = 2131558935;
			
			public const int ghsPictogramsCardBody = 2131559263;
			
			public const int ghsPictogramsCards = 2131559262;
			
			public const int ghsPictogramsItemChk = 2131559265;
			
			public const int ghsPictogramsItemChkLayout = 2131559264;
			
			public const int ghsPictogramsRecycler = 2131559275;
			
			public const int groupDescription = 2131558944;
			
			public const int groupFilterText = 2131558895;
			
			public const int groupRadio = 2131558943;
			
			public const int group_divider = 2131558567;
			
			public const int groupsFilter = 2131558894;
			
			public const int groupsModalList = 2131558941;
			
			public const int hazardCategory = 2131559267;
			
			public const int hazardCode = 2131559269;
			
			public const int header = 2131559338;
			
			public const int headerBtn = 2131559328;
			
			public const int headerManfAlias = 2131558857;
			
			public const int headerProductName = 2131558856;
			
			public const int headerView = 2131559125;
			
			public const int helpChemicalInventory = 2131558975;
			
			public const int helpCreateContainer = 2131558983;
			
			public const int helpCreateContainerLayout = 2131558982;
			
			public const int helpCreateContainerView = 2131558984;
			
			public const int helpDownloadOptions = 2131558974;
			
			public const int helpDownloadOptionsLayout = 2131558973;
			
			public const int helpEbinder = 2131558945;
			
			public const int helpEbinderLayout = 2131558946;
			
			public const int helpManaginContainerLayout = 2131558985;
			
			public const int helpManagingContainer = 2131558986;
			
			public const int helpProductSummary = 2131558957;
			
			public const int helpScanSearchBarcodeLayout = 2131558976;
			
			public const int helpScanSearchBarcodeView = 2131558978;
			
			public const int helpScanSearchBarcodes = 2131558977;
			
			public const int helpSettings = 2131558969;
			
			public const int helpStorage = 2131558971;
			
			public const int helpStorageLayout = 2131558970;
			
			public const int helpStorageView = 2131558972;
			
			public const int helpViewInventory = 2131558980;
			
			public const int helpViewInventoryLayout = 2131558979;
			
			public const int helpViewInventoryView = 2131558981;
			
			public const int helpViewing = 2131558959;
			
			public const int helpViewingLayout = 2131558958;
			
			public const int helpViewingView = 2131558960;
			
			public const int history = 2131559239;
			
			public const int home = 2131558422;
			
			public const int homeAsUp = 2131558515;
			
			public const int icon = 2131558551;
			
			public const int iconClass = 2131559260;
			
			public const int icon_frame = 2131559010;
			
			public const int icon_group = 2131559102;
			
			public const int idTitle = 2131558782;
			
			public const int ifRoom = 2131558532;
			
			public const int image = 2131558548;
			
			public const int imageView1 = 2131559004;
			
			public const int inYourEbinderIcon = 2131559060;
			
			public const int inYourEbinderIconLayout = 2131559059;
			
			public const int inactive = 2131558713;
			
			public const int inactiveButton = 2131559040;
			
			public const int incompleteDownloadList = 2131559012;
			
			public const int incompleteDownloadProduct = 2131559011;
			
			public const int info = 2131559098;
			
			public const int instructionText = 2131559325;
			
			public const int inventoryList = 2131559014;
			
			public const int italic = 2131558542;
			
			public const int itemChk = 2131559254;
			
			public const int itemChkLayout = 2131559253;
			
			public const int itemChkbox = 2131558760;
			
			public const int itemSubTitle = 2131558940;
			
			public const int itemTitle = 2131558934;
			
			public const int item_touch_helper_previous_elevation = 2131558427;
			
			public const int labelDescriptionLbl = 2131558931;
			
			public const int labelList = 2131558926;
			
			public const int labelNameLbl = 2131558927;
			
			public const int labelNextToolbar = 2131559083;
			
			public const int labelNextToolbarMenu = 2131559374;
			
			public const int labelSizeCoach = 2131559276;
			
			public const int labeled = 2131558483;
			
			public const int labels = 2131559381;
			
			public const int language = 2131559207;
			
			public const int languageField = 2131559206;
			
			public const int languageLayout = 2131559205;
			
			public const int languageView = 2131559208;
			
			public const int largeLabel = 2131558842;
			
			public const int lastChanged = 2131559212;
			
			public const int lastChangedField = 2131559211;
			
			public const int lastChangedLayout = 2131559210;
			
			public const int lastChangedView = 2131559213;
			
			public const int lastName = 2131558743;
			
			public const int lastVerified = 2131559216;
			
			public const int lastVerifiedField = 2131559215;
			
			public const int lastVerifiedLayout = 2131559214;
			
			public const int lastVerifiedView = 2131559217;
			
			public const int lastname_layout = 2131558742;
			
			public const int layoutBody = 2131559326;
			
			public const int left = 2131558490;
			
			public const int leftItemBtn = 2131559346;
			
			public const int left_pane = 2131559080;
			
			public const int line1 = 2131558461;
			
			public const int line3 = 2131558462;
			
			public const int linearLayout1 = 2131558801;
			
			public const int liquid = 2131558663;
			
			public const int listHeader = 2131559032;
			
			public const int listMode = 2131558512;
			
			public const int listPreHeader = 2131559031;
			
			public const int list_item = 2131558550;
			
			public const int loadingDocuments = 2131558721;
			
			public const int loadingProductSummary = 2131558854;
			
			public const int location = 2131558739;
			
			public const int locationBreadcrumb = 2131559248;
			
			public const int locationChkBox = 2131559247;
			
			public const int locationConfidentialTxt = 2131558829;
			
			public const int locationContainerList = 2131558776;
			
			public const int locationFilter = 2131558886;
			
			public const int locationFilterText = 2131558887;
			
			public const int locationLayout = 2131558771;
			
			public const int locationList = 2131559058;
			
			public const int locationName = 2131559025;
			
			public const int locationRadio = 2131559037;
			
			public const int locationStatusImage = 2131559023;
			
			public const int locationTitle = 2131558784;
			
			public const int location_layout = 2131558738;
			
			public const int locationsModalList = 2131559036;
			
			public const int locationsName = 2131558774;
			
			public const int loginBtn = 2131559043;
			
			public const int loginURL = 2131559047;
			
			public const int logout = 2131559324;
			
			public const int mainCoachText = 2131558695;
			
			public const int manfAliasField = 2131559155;
			
			public const int manfAliasLayout = 2131559154;
			
			public const int manfField = 2131559151;
			
			public const int manfLayout = 2131559150;
			
			public const int manfName = 2131558877;
			
			public const int manufacturer = 2131559152;
			
			public const int manufacturerAlias = 2131559156;
			
			public const int manufacturerAliasView = 2131559157;
			
			public const int manufacturerView = 2131559153;
			
			public const int masked = 2131559353;
			
			public const int media_actions = 2131559091;
			
			public const int menuItem = 2131559078;
			
			public const int menuTitle = 2131559375;
			
			public const int menu_share = 2131559355;
			
			public const int message = 2131558594;
			
			public const int middle = 2131558523;
			
			public const int mini = 2131558497;
			
			public const int mixture = 2131558664;
			
			public const int modalHeaderText = 2131558917;
			
			public const int move = 2131558766;
			
			public const int moveContainer = 2131558942;
			
			public const int moveDate = 2131558773;
			
			public const int moveDateLayout = 2131558772;
			
			public const int moveDateModal = 2131559056;
			
			public const int evveDorSearchNullResultLayout = 2131559109;
			
			public const int evvedorSearchCardView = 2131559061;
			
			public const int evvedorSearchRecyclerView = 2131559063;
			
			public const int evvedorSearchSection = 2131558987;
			
			public const int evvedorSearchTip = 2131559108;
			
			public const int evvedorSearchTopic = 2131558989;
			
			public const int evvedorSearchTopicLayout = 2131558988;
			
			public const int evvedorSearchTopicView = 2131558990;
			
			public const int mtrl_child_content_container = 2131558400;
			
			public const int mtrl_internal_children_alpha_tag = 2131558401;
			
			public const int multiScanSwitch = 2131559236;
			
			public const int multipleChoiceOptions = 2131559073;
			
			public const int multipleChoiceOptionsModalList = 2131559076;
			
			public const int multiply = 2131558505;
			
			public const int multiscan = 2131559237;
			
			public const int name = 2131559316;
			
			public const int nameLayout = 2131559314;
			
			public const int nameTitle = 2131559315;
			
			public const int nameView = 2131559317;
			
			public const int navBarImage = 2131559077;
			
			public const int navigation_header_container = 2131558847;
			
			public const int never = 2131558533;
			
			public const int newCollectionLayout = 2131558595;
			
			public const int newCollectionText = 2131558596;
			
			public const int newPassword = 2131558705;
			
			public const int newPassword_layout = 2131558704;
			
			public const int nextBtn = 2131558865;
			
			public const int nextScreen = 2131559026;
			
			public const int noDocumentLocation = 2131559013;
			
			public const int noDomainBtn = 2131558866;
			
			public const int noSavedDocuments = 2131559104;
			
			public const int none = 2131558494;
			
			public const int normal = 2131558498;
			
			public const int notificationOptionsText = 2131559296;
			
			public const int notificationWifiText = 2131559297;
			
			public const int notification_background = 2131559100;
			
			public const int notification_main_column = 2131559094;
			
			public const int notification_main_column_container = 2131559093;
			
			public const int nullActivity = 2131559084;
			
			public const int nullResultLayout = 2131559105;
			
			public const int nullResultText = 2131559243;
			
			public const int off = 2131559351;
			
			public const int offlineActionToolbar = 2131558868;
			
			public const int offlineFilter = 2131558901;
			
			public const int offlineFilterText = 2131558902;
			
			public const int offlineSearchTip = 2131559106;
			
			public const int on = 2131559350;
			
			public const int optionRadio = 2131559074;
			
			public const int outline = 2131558511;
			
			public const int overflowIcon = 2131559378;
			
			public const int ownerFirstName = 2131558821;
			
			public const int ownerFirstNameLayout = 2131558820;
			
			public const int ownerLastName = 2131558823;
			
			public const int ownerLastNameLayout = 2131558822;
			
			public const int pageIndicator = 2131559027;
			
			public const int pager = 2131559343;
			
			public const int paragraghEight = 2131558999;
			
			public const int paragraghFive = 2131558996;
			
			public const int paragraghFour = 2131558995;
			
			public const int paragraghNine = 2131559000;
			
			public const int paragraghOne = 2131558992;
			
			public const int paragraghSeven = 2131558998;
			
			public const int paragraghSix = 2131558997;
			
			public const int paragraghTen = 2131559001;
			
			public const int paragraghThree = 2131558994;
			
			public const int paragraghTwo = 2131558993;
			
			public const int parallax = 2131558495;
			
			public const int parentPanel = 2131558554;
			
			public const int parent_matrix = 2131558410;
			
			public const int password = 2131559042;
			
			public const int pdfButton = 2131558876;
			
			public const int pdfIconLayout = 2131558875;
			
			public const int physicalStates = 2131558661;
			
			public const int physicalStatesLayout = 2131558834;
			
			public const int physicalStatesList = 2131559115;
			
			public const int pin = 2131558496;
			
			public const int pressure = 2131558650;
			
			public const int pressureSpinner = 2131558651;
			
			public const int previousScreen = 2131559028;
			
			public const int printFullPage = 2131559128;
			
			public const int printIcon = 2131559136;
			
			public const int printOneLabel = 2131559127;
			
			public const int printOptionsRadioGroup = 2131559126;
			
			public const int printOptionsRecycler = 2131559134;
			
			public const int privacyPolicy = 2131559306;
			
			public const int privacyPolicyLayout = 2131559305;
			
			public const int privacyPolicyView = 2131559307;
			
			public const int privateField = 2131559202;
			
			public const int privateLayout = 2131559201;
			
			public const int privateView = 2131559204;
			
			public const int private_sds = 2131559203;
			
			public const int product = 2131558805;
			
			public const int productCas = 2131559376;
			
			public const int productCode = 2131559175;
			
			public const int productCodeField = 2131559174;
			
			public const int productCodeLayout = 2131559173;
			
			public const int productCodeView = 2131559176;
			
			public const int productDate = 2131559146;
			
			public const int productDateTitle = 2131559145;
			
			public const int productDetails = 2131558764;
			
			public const int productGroupList = 2131559138;
			
			public const int productLayout = 2131558804;
			
			public const int productManf = 2131559142;
			
			public const int productManfTitle = 2131559141;
			
			public const int productName = 2131558874;
			
			public const int productScanCard = 2131559139;
			
			public const int productSummaryScrollView = 2131559147;
			
			public const int productTitle = 2131559140;
			
			public const int productUpcCode = 2131559144;
			
			public const int productUpcCodeTitle = 2131559143;
			
			public const int product_details = 2131559149;
			
			public const int progress_circular = 2131558423;
			
			public const int progress_horizontal = 2131558424;
			
			public const int pure = 2131558665;
			
			public const int pwdReq1 = 2131558699;
			
			public const int pwdReq2 = 2131558700;
			
			public const int pwdReq3 = 2131558701;
			
			public const int pwdReq4 = 2131558702;
			
			public const int pwdReq5 = 2131558703;
			
			public const int pwdReqHeader = 2131558698;
			
			public const int qrCodeLogin = 2131559049;
			
			public const int quantity = 2131558756;
			
			public const int quantityTitle = 2131558755;
			
			public const int quantity_layout = 2131559113;
			
			public const int questionText = 2131559329;
			
			public const int radio = 2131558573;
			
			public const int radioListItem = 2131559029;
			
			public const int reEnterPassword = 2131558707;
			
			public const int reEnterPassword_layout = 2131558706;
			
			public const int reOrderIcon = 2131559261;
			
			public const int reOrderPictograms = 2131559274;
			
			public const int recentSearchHistory = 2131558687;
			
			public const int recentSearchText = 2131558686;
			
			public const int recycler_view = 2131559117;
			
			public const int regFormatFilter = 2131559069;
			
			public const int regFormatFilterText = 2131559070;
			
			public const int regulatoryFormat = 2131559192;
			
			public const int regulatoryFormatField = 2131559191;
			
			public const int regulatoryFormatLayout = 2131559190;
			
			public const int regulatoryFormatView = 2131559193;
			
			public const int relativeLayout1 = 2131558608;
			
			public const int removeArchieved = 2131558900;
			
			public const int removeBtn = 2131558684;
			
			public const int removeFromCollection = 2131559052;
			
			public const int removeFromDevice = 2131559112;
			
			public const int removeGroup = 2131558897;
			
			public const int removeLocation = 2131558889;
			
			public const int removeOffline = 2131558903;
			
			public const int removeRegFormat = 2131559072;
			
			public const int removeRevisionDate = 2131559068;
			
			public const int removeSortBy = 2131558907;
			
			public const int removeStatus = 2131558893;
			
			public const int resetBtn = 2131558717;
			
			public const int resultType = 2131558781;
			
			public const int revisionDate = 2131558881;
			
			public const int revisionDateField = 2131559195;
			
			public const int revisionDateFilter = 2131559065;
			
			public const int revisionDateFilterText = 2131559066;
			
			public const int revisionDateLayout = 2131559194;
			
			public const int revisionDateText = 2131558880;
			
			public const int revisionDateView = 2131559196;
			
			public const int right = 2131558491;
			
			public const int rightArrow = 2131558928;
			
			public const int rightItemBtn = 2131559345;
			
			public const int rightToKnowLayout = 2131559062;
			
			public const int right_icon = 2131559099;
			
			public const int right_side = 2131559095;
			
			public const int save = 2131558708;
			
			public const int saveProgress = 2131558859;
			
			public const int saveRemove = 2131558962;
			
			public const int saveRemoveDoc = 2131558950;
			
			public const int saveRemoveDocLayout = 2131558949;
			
			public const int saveRemoveDocView = 2131558951;
			
			public const int saveRemoveLayout = 2131558961;
			
			public const int saveRemoveProgress = 2131558882;
			
			public const int saveRemoveView = 2131558963;
			
			public const int saveToDevice = 2131559110;
			
			public const int save_non_transition_alpha = 2131558411;
			
			public const int save_overlay_view = 2131558412;
			
			public const int scan = 2131559382;
			
			public const int scanBtn = 2131559362;
			
			public const int scanCardBody = 2131558779;
			
			public const int scanCount = 2131559235;
			
			public const int scanHistoryRecycler = 2131559232;
			
			public const int scanResultCount = 2131559231;
			
			public const int scanResultHeader = 2131559229;
			
			public const int screen = 2131558506;
			
			public const int scroll = 2131558477;
			
			public const int scrollIndicatorDown = 2131558560;
			
			public const int scrollIndicatorUp = 2131558556;
			
			public const int scrollView = 2131558557;
			
			public const int scrollable = 2131558502;
			
			public const int sds_info = 2131559189;
			
			public const int searchBox = 2131558913;
			
			public const int searchContainersCardView = 2131559240;
			
			public const int searchHistoryContainer = 2131558685;
			
			public const int searchIcon = 2131558912;
			
			public const int searchLocationsCardView = 2131559242;
			
			public const int searchLocationsLayout = 2131559241;
			
			public const int searchLocationsList = 2131559244;
			
			public const int searchResultCount = 2131558716;
			
			public const int searchTerm = 2131558688;
			
			public const int searchTipTwo = 2131559107;
			
			public const int searchToolbarCardView = 2131558867;
			
			public const int search_badge = 2131558583;
			
			public const int search_bar = 2131558582;
			
			public const int search_button = 2131558584;
			
			public const int search_close_btn = 2131558589;
			
			public const int search_edit_frame = 2131558585;
			
			public const int search_go_btn = 2131558591;
			
			public const int search_mag_icon = 2131558586;
			
			public const int search_plate = 2131558587;
			
			public const int search_src_text = 2131558588;
			
			public const int search_voice_btn = 2131558592;
			
			public const int searchingEbinder = 2131558947;
			
			public const int secondaryIconClass = 2131559266;
			
			public const int sectionHeaderLayout = 2131559230;
			
			public const int section_header_text = 2131559250;
			
			public const int section_text = 2131559249;
			
			public const int seekbar = 2131559118;
			
			public const int seekbar_value = 2131559119;
			
			public const int selectAll = 2131558719;
			
			public const int selectAllDivider = 2131558720;
			
			public const int selectAllLayout = 2131559282;
			
			public const int selectAnswerBtn = 2131559330;
			
			public const int selectFilters = 2131558884;
			
			public const int selectFromDate = 2131558790;
			
			public const int selectLabelSizeRadio = 2131559279;
			
			public const int selectLabelSizeView = 2131559278;
			
			public const int selectLocation = 2131559057;
			
			public const int selectLocationListItem = 2131559246;
			
			public const int selectLocationsCardView = 2131559281;
			
			public const int selectLocationsLayout = 2131559280;
			
			public const int selectLocationsList = 2131559283;
			
			public const int selectPictogramsCountView = 2131559271;
			
			public const int selectStartingLabelCoachText = 2131559133;
			
			public const int selectStartingLabelText = 2131559132;
			
			public const int selectToDate = 2131558793;
			
			public const int selectToolbar = 2131559245;
			
			public const int select_dialog_listview = 2131558593;
			
			public const int selected = 2131558484;
			
			public const int selectedDataFieldsCount = 2131559257;
			
			public const int selectedGroupName = 2131558896;
			
			public const int selectedLocationName = 2131558888;
			
			public const int selectedPictogramsCount = 2131559272;
			
			public const int selectedRegFormat = 2131559071;
			
			public const int selectedRevisionDate = 2131559067;
			
			public const int selectedSortBy = 2131558906;
			
			public const int selectedStatus = 2131558892;
			
			public const int selectlabelSizeList = 2131559277;
			
			public const int shareDocument = 2131559111;
			
			public const int shareUrlLink = 2131559380;
			
			public const int sharingDocument = 2131558965;
			
			public const int sharingDocumentLayout = 2131558964;
			
			public const int sharingDocumentView = 2131558966;
			
			public const int sharingDocuments = 2131558956;
			
			public const int sharingDocumentsLayout = 2131558955;
			
			public const int shortcut = 2131558569;
			
			public const int showCustom = 2131558516;
			
			public const int showHome = 2131558517;
			
			public const int showTitle = 2131558518;
			
			public const int signalWord = 2131559268;
			
			public const int signuoLayout = 2131558694;
			
			public const int size = 2131558811;
			
			public const int sizeLayout = 2131558810;
			
			public const int skip = 2131559340;
			
			public const int smallLabel = 2131558841;
			
			public const int snackbar_action = 2131558402;
			
			public const int snackbar_text = 2131558403;
			
			public const int snap = 2131558478;
			
			public const int snapMargins = 2131558479;
			
			public const int softwareNameList = 2131558800;
			
			public const int solid = 2131558666;
			
			public const int sortBy = 2131559373;
			
			public const int sortByDescription = 2131558916;
			
			public const int sortByFilter = 2131558904;
			
			public const int sortByFilterText = 2131558905;
			
			public const int sortByModalList = 2131558918;
			
			public const int sortList = 2131558798;
			
			public const int sortingYourEbinder = 2131558953;
			
			public const int sortingYourEbinderDocLayout = 2131558952;
			
			public const int sortingYourEbinderView = 2131558954;
			
			public const int spacer = 2131558553;
			
			public const int specificGravity = 2131558667;
			
			public const int specificGravityData = 2131558668;
			
			public const int specificGravityLayout = 2131558835;
			
			public const int spinner = 2131559116;
			
			public const int split_action_bar = 2131558425;
			
			public const int src_atop = 2131558507;
			
			public const int src_in = 2131558508;
			
			public const int src_over = 2131558509;
			
			public const int start = 2131558492;
			
			public const int startDate = 2131558632;
			
			public const int startDateData = 2131558633;
			
			public const int startDateLayout = 2131558816;
			
			public const int status = 2131558627;
			
			public const int statusFilterText = 2131558891;
			
			public const int statusLayout = 2131558815;
			
			public const int statusSpinner = 2131558628;
			
			public const int statusTitle = 2131558787;
			
			public const int status_bar_latest_event_content = 2131559090;
			
			public const int storageBarEbinderView = 2131559287;
			
			public const int storageBarFreeView = 2131559286;
			
			public const int storageLocationConfidential = 2131558659;
			
			public const int storageText = 2131559285;
			
			public const int stretch = 2131558500;
			
			public const int subHeader = 2131559327;
			
			public const int subSubTitle = 2131559035;
			
			public const int subTitle = 2131558683;
			
			public const int submenuarrow = 2131558570;
			
			public const int submissionQuestionsList = 2131559333;
			
			public const int submit = 2131558746;
			
			public const int submitContinueToolbar = 2131559284;
			
			public const int submitFeedback = 2131558925;
			
			public const int submit_area = 2131558590;
			
			public const int supplier = 2131559160;
			
			public const int supplierField = 2131559159;
			
			public const int supplierLayout = 2131559158;
			
			public const int supplierView = 2131559161;
			
			public const int switchWidget = 2131559120;
			
			public const int synonyms = 2131559171;
			
			public const int synonymsField = 2131559170;
			
			public const int synonymsLayout = 2131559169;
			
			public const int synonymsView = 2131559172;
			
			public const int tabMode = 2131558513;
			
			public const int tabs = 2131559342;
			
			public const int tag_accessibility_actions = 2131558463;
			
			public const int tag_accessibility_clickable_spans = 2131558464;
			
			public const int tag_accessibility_heading = 2131558465;
			
			public const int tag_accessibility_pane_title = 2131558466;
			
			public const int tag_screen_reader_focusable = 2131558467;
			
			public const int tag_transition_group = 2131558468;
			
			public const int tag_unhandled_key_event_manager = 2131558469;
			
			public const int tag_unhandled_key_listeners = 2131558470;
			
			public const int takePhoto = 2131558710;
			
			public const int temperature = 2131558653;
			
			public const int temperatureLayout = 2131558827;
			
			public const int temperatureSpinner = 2131558654;
			
			public const int termsOfUse = 2131559309;
			
			public const int termsofUseLayout = 2131559308;
			
			public const int termsofUseView = 2131559310;
			
			public const int text = 2131558471;
			
			public const int text2 = 2131558472;
			
			public const int textSpacerNoButtons = 2131558559;
			
			public const int textSpacerNoTitle = 2131558558;
			
			public const int textStart = 2131558499;
			
			public const int textView1 = 2131558919;
			
			public const int textView2 = 2131558920;
			
			public const int textView3 = 2131558921;
			
			public const int textView4 = 2131558922;
			
			public const int textView5 = 2131559002;
			
			public const int textView6 = 2131558991;
			
			public const int textView7 = 2131559003;
			
			public const int textView8 = 2131558862;
			
			public const int textView9 = 2131558863;
			
			public const int text_input_password_toggle = 2131558852;
			
			public const int textinput_counter = 2131558404;
			
			public const int textinput_error = 2131558405;
			
			public const int textinput_helper_text = 2131558406;
			
			public const int tierIIData = 2131558649;
			
			public const int time = 2131559096;
			
			public const int title = 2131558473;
			
			public const int titleCheckbox = 2131559030;
			
			public const int titleDividerNoCustom = 2131558566;
			
			public const int titleRadio = 2131559034;
			
			public const int title_template = 2131558564;
			
			public const int toTxt = 2131558792;
			
			public const int toolbar = 2131558671;
			
			public const int toolbarBlueBtn = 2131559337;
			
			public const int toolbarBlueBtnView = 2131559336;
			
			public const int top = 2131558493;
			
			public const int topPanel = 2131558563;
			
			public const int topToolbar = 2131559045;
			
			public const int totalResultCount = 2131558723;
			
			public const int touch_outside = 2131558845;
			
			public const int tradeSecret = 2131558658;
			
			public const int tradeSecretTxt = 2131558828;
			
			public const int transition_current_scene = 2131558413;
			
			public const int transition_layout_save = 2131558414;
			
			public const int transition_position = 2131558415;
			
			public const int transition_scene_layoutid_cache = 2131558416;
			
			public const int transition_transform = 2131558417;
			
			public const int tutorialIndicator = 2131559341;
			
			public const int twoBtnMenu = 2131559344;
			
			public const int type = 2131558808;
			
			public const int typeLayout = 2131558807;
			
			public const int @unchecked = 2131559349;
			
			public const int uniform = 2131558520;
			
			public const int unlabeled = 2131558485;
			
			public const int unna = 2131559167;
			
			public const int unnaField = 2131559166;
			
			public const int unnaLayout = 2131559165;
			
			public const int unnaView = 2131559168;
			
			public const int uom = 2131558624;
			
			public const int uomLayout = 2131558813;
			
			public const int uomSpinner = 2131558625;
			
			public const int up = 2131558426;
			
			public const int upcCode = 2131559179;
			
			public const int upcCodeField = 2131559178;
			
			public const int upcCodeLayout = 2131559177;
			
			public const int upcCodeView = 2131559180;
			
			public const int updatePasswordUsername = 2131559228;
			
			public const int urlLogin = 2131559006;
			
			public const int useLogo = 2131558519;
			
			public const int username = 2131559041;
			
			public const int usernameLogin = 2131559005;
			
			public const int username_view = 2131559227;
			
			public const int vaporDensity = 2131558669;
			
			public const int vaporDensityData = 2131558670;
			
			public const int vaporDensityLayout = 2131558836;
			
			public const int view1 = 2131558621;
			
			public const int view2 = 2131558626;
			
			public const int view3 = 2131558629;
			
			public const int view4 = 2131558652;
			
			public const int view5 = 2131558655;
			
			public const int viewContainers = 2131559379;
			
			public const int viewDocument = 2131559361;
			
			public const int viewInventory = 2131559148;
			
			public const int viewPdf = 2131558860;
			
			public const int view_offset_helper = 2131558407;
			
			public const int visible = 2131559352;
			
			public const int warningIcon = 2131559081;
			
			public const int waste = 2131558714;
			
			public const int webView = 2131558802;
			
			public const int website = 2131559312;
			
			public const int websiteLayout = 2131559311;
			
			public const int webview = 2131559114;
			
			public const int weightInPounds = 2131558656;
			
			public const int weightInPoundsData = 2131558657;
			
			public const int whatsCompanyLink = 2131559048;
			
			public const int whatsCompanyLinkQrCode = 2131559050;
			
			public const int wifiToggle = 2131559295;
			
			public const int withText = 2131558534;
			
			public const int wrap_content = 2131558521;
		}
	}
}
#pragma warning restore 1591
