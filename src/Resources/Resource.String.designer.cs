#pragma warning disable 1591

namespace EvveDor.Mobile.SydneyAndroid {
	
	
	public partial class Resource {
		
		public partial class String {
			
			// aapt resource value: 0x7f0e003f
			public const int Actions = 2131623999;
			
			// aapt resource value: 0x7f0e008f
			public const int AppVersionTitle = 2131624079;
			
			// aapt resource value: 0x7f0e0032
			public const int ApplicationName = 2131623986;
			
			// aapt resource value: 0x7f0e0031
			public const int ScreenType = 2131623985;
			
			// aapt resource value: 0x7f0e0014
			public const int abc_action_bar_home_description = 2131623956;
			
			// aapt resource value: 0x7f0e0015
			public const int abc_action_bar_up_description = 2131623957;
			
			// aapt resource value: 0x7f0e0016
			public const int abc_action_menu_overflow_description = 2131623958;
			
			// aapt resource value: 0x7f0e0017
			public const int abc_action_mode_done = 2131623959;
			
			// aapt resource value: 0x7f0e0018
			public const int abc_activity_chooser_view_see_all = 2131623960;
			
			// aapt resource value: 0x7f0e0019
			public const int abc_activitychooserview_choose_application = 2131623961;
			
			// aapt resource value: 0x7f0e001a
			public const int abc_capital_off = 2131623962;
			
			// aapt resource value: 0x7f0e001b
			public const int abc_capital_on = 2131623963;
			
			// aapt resource value: 0x7f0e001c
			public const int abc_menu_alt_shortcut_label = 2131623964;
			
			// aapt resource value: 0x7f0e001d
			public const int abc_menu_ctrl_shortcut_label = 2131623965;
			
			// aapt resource value: 0x7f0e001e
			public const int abc_menu_delete_shortcut_label = 2131623966;
			
			// aapt resource value: 0x7f0e001f
			public const int abc_menu_enter_shortcut_label = 2131623967;
			
			// aapt resource value: 0x7f0e0020
			public const int abc_menu_function_shortcut_label = 2131623968;
			
			// aapt resource value: 0x7f0e0021
			public const int abc_menu_meta_shortcut_label = 2131623969;
			
			// aapt resource value: 0x7f0e0022
			public const int abc_menu_shift_shortcut_label = 2131623970;
			
			// aapt resource value: 0x7f0e0023
			public const int abc_menu_space_shortcut_label = 2131623971;
			
			// aapt resource value: 0x7f0e0024
			public const int abc_menu_sym_shortcut_label = 2131623972;
			
			// aapt resource value: 0x7f0e0025
			public const int abc_prepend_shortcut_label = 2131623973;
			
			// aapt resource value: 0x7f0e0026
			public const int abc_search_hint = 2131623974;
			
			// aapt resource value: 0x7f0e0027
			public const int abc_searchview_description_clear = 2131623975;
			
			// aapt resource value: 0x7f0e0028
			public const int abc_searchview_description_query = 2131623976;
			
			// aapt resource value: 0x7f0e0029
			public const int abc_searchview_description_search = 2131623977;
			
			// aapt resource value: 0x7f0e002a
			public const int abc_searchview_description_submit = 2131623978;
			
			// aapt resource value: 0x7f0e002b
			public const int abc_searchview_description_voice = 2131623979;
			
			// aapt resource value: 0x7f0e002c
			public const int abc_shareactionprovider_share_with = 2131623980;
			
			// aapt resource value: 0x7f0e002d
			public const int abc_shareactionprovider_share_with_application = 2131623981;
			
			// aapt resource value: 0x7f0e002e
			public const int abc_toolbar_collapse_description = 2131623982;
			
			// aapt resource value: 0x7f0e008e
			public const int about = 2131624078;
			
			// aapt resource value: 0x7f0e0038
			public const int accept = 2131623992;
			
			// aapt resource value: 0x7f0e0093
			public const int account = 2131624083;
			
			// aapt resource value: 0x7f0e019b
			public const int active = 2131624347;
			
			// aapt resource value: 0x7f0e00d1
			public const int activity_header = 2131624145;
			
			// aapt resource value: 0x7f0e01bf
			public const int add = 2131624383;
			
			// aapt resource value: 0x7f0e0171
			public const int add_container = 2131624305;
			
			// aapt resource value: 0x7f0e01be
			public const int add_entry = 2131624382;
			
			// aapt resource value: 0x7f0e018b
			public const int add_file = 2131624331;
			
			// aapt resource value: 0x7f0e0172
			public const int add_new_container_type = 2131624306;
			
			// aapt resource value: 0x7f0e018f
			public const int add_photo = 2131624335;
			
			// aapt resource value: 0x7f0e019a
			public const int add_to_collection = 2131624346;
			
			// aapt resource value: 0x7f0e0182
			public const int add_to_ebinder_btn = 2131624322;
			
			// aapt resource value: 0x7f0e00d4
			public const int added_to_ebinder = 2131624148;
			
			// aapt resource value: 0x7f0e00d5
			public const int added_to_queue = 2131624149;
			
			// aapt resource value: 0x7f0e00aa
			public const int all = 2131624106;
			
			// aapt resource value: 0x7f0e01a0
			public const int amount_remaining = 2131624352;
			
			// aapt resource value: 0x7f0e0040
			public const int app_notice = 2131624000;
			
			// aapt resource value: 0x7f0e0000
			public const int appbar_scrolling_view_behavior = 2131623936;
			
			// aapt resource value: 0x7f0e00d6
			public const int approval = 2131624150;
			
			// aapt resource value: 0x7f0e00a2
			public const int archieved_filters = 2131624098;
			
			// aapt resource value: 0x7f0e01bb
			public const int barcode = 2131624379;
			
			// aapt resource value: 0x7f0e016a
			public const int barcode_Id_text = 2131624298;
			
			// aapt resource value: 0x7f0e018e
			public const int barcode_id_text = 2131624334;
			
			// aapt resource value: 0x7f0e0001
			public const int bottom_sheet_behavior = 2131623937;
			
			// aapt resource value: 0x7f0e0035
			public const int cancel = 2131623989;
			
			// aapt resource value: 0x7f0e00c4
			public const int cas_no = 2131624132;
			
			// aapt resource value: 0x7f0e0050
			public const int change_password_message = 2131624016;
			
			// aapt resource value: 0x7f0e0051
			public const int change_password_message_9_0 = 2131624017;
			
			// aapt resource value: 0x7f0e0191
			public const int change_photo = 2131624337;
			
			// aapt resource value: 0x7f0e0199
			public const int change_status = 2131624345;
			
			// aapt resource value: 0x7f0e0002
			public const int character_counter_content_description = 2131623938;
			
			// aapt resource value: 0x7f0e0003
			public const int character_counter_pattern = 2131623939;
			
			// aapt resource value: 0x7f0e0194
			public const int choose_photo = 2131624340;
			
			// aapt resource value: 0x7f0e0197
			public const int clone = 2131624343;
			
			// aapt resource value: 0x7f0e01c6
			public const int collection_name_in_use = 2131624390;
			
			// aapt resource value: 0x7f0e01c4
			public const int collection_name_req = 2131624388;
			
			// aapt resource value: 0x7f0e0095
			public const int company = 2131624085;
			
			// aapt resource value: 0x7f0e0096
			public const int company_link = 2131624086;
			
			// aapt resource value: 0x7f0e009a
			public const int company_link_coach = 2131624090;
			
			// aapt resource value: 0x7f0e006f
			public const int company_link_hint = 2131624047;
			
			// aapt resource value: 0x7f0e00a8
			public const int connection_offline = 2131624104;
			
			// aapt resource value: 0x7f0e00a7
			public const int connection_online = 2131624103;
			
			// aapt resource value: 0x7f0e0161
			public const int container_barcode = 2131624289;
			
			// aapt resource value: 0x7f0e015e
			public const int container_card = 2131624286;
			
			// aapt resource value: 0x7f0e018d
			public const int container_card_title = 2131624333;
			
			// aapt resource value: 0x7f0e0163
			public const int container_count = 2131624291;
			
			// aapt resource value: 0x7f0e01a9
			public const int container_count_text = 2131624361;
			
			// aapt resource value: 0x7f0e0169
			public const int container_expiration_date = 2131624297;
			
			// aapt resource value: 0x7f0e0160
			public const int container_id = 2131624288;
			
			// aapt resource value: 0x7f0e015f
			public const int container_location = 2131624287;
			
			// aapt resource value: 0x7f0e01aa
			public const int container_name = 2131624362;
			
			// aapt resource value: 0x7f0e01b9
			public const int container_owner_first_name = 2131624377;
			
			// aapt resource value: 0x7f0e01ba
			public const int container_owner_last_name = 2131624378;
			
			// aapt resource value: 0x7f0e0168
			public const int container_quantity = 2131624296;
			
			// aapt resource value: 0x7f0e01a7
			public const int container_size = 2131624359;
			
			// aapt resource value: 0x7f0e0162
			public const int container_status = 2131624290;
			
			// aapt resource value: 0x7f0e01a8
			public const int container_type = 2131624360;
			
			// aapt resource value: 0x7f0e000d
			public const int copy = 2131623949;
			
			// aapt resource value: 0x7f0e0099
			public const int copy_right_title = 2131624089;
			
			// aapt resource value: 0x7f0e016c
			public const int count_text = 2131624300;
			
			// aapt resource value: 0x7f0e004c
			public const int create = 2131624012;
			
			// aapt resource value: 0x7f0e013a
			public const int create_container_help_text_1 = 2131624250;
			
			// aapt resource value: 0x7f0e013b
			public const int create_container_help_text_2 = 2131624251;
			
			// aapt resource value: 0x7f0e013c
			public const int create_container_help_text_3 = 2131624252;
			
			// aapt resource value: 0x7f0e013d
			public const int create_container_help_text_4 = 2131624253;
			
			// aapt resource value: 0x7f0e00f2
			public const int create_container_topic = 2131624178;
			
			// aapt resource value: 0x7f0e01c2
			public const int created_by = 2131624386;
			
			// aapt resource value: 0x7f0e00c9
			public const int custom1 = 2131624137;
			
			// aapt resource value: 0x7f0e00ca
			public const int custom2 = 2131624138;
			
			// aapt resource value: 0x7f0e01b7
			public const int custom_field_1 = 2131624375;
			
			// aapt resource value: 0x7f0e01b8
			public const int custom_field_2 = 2131624376;
			
			// aapt resource value: 0x7f0e017e
			public const int data_field_font_size_text = 2131624318;
			
			// aapt resource value: 0x7f0e01c3
			public const int date_created = 2131624387;
			
			// aapt resource value: 0x7f0e016d
			public const int date_text = 2131624301;
			
			// aapt resource value: 0x7f0e0039
			public const int decline = 2131623993;
			
			// aapt resource value: 0x7f0e0196
			public const int delete = 2131624342;
			
			// aapt resource value: 0x7f0e008b
			public const int delete_content_text = 2131624075;
			
			// aapt resource value: 0x7f0e0192
			public const int delete_photo = 2131624338;
			
			// aapt resource value: 0x7f0e01c5
			public const int description = 2131624389;
			
			// aapt resource value: 0x7f0e005e
			public const int disclaimers = 2131624030;
			
			// aapt resource value: 0x7f0e005f
			public const int disclaimers_note1 = 2131624031;
			
			// aapt resource value: 0x7f0e0060
			public const int disclaimers_note2 = 2131624032;
			
			// aapt resource value: 0x7f0e0061
			public const int disclaimers_note3 = 2131624033;
			
			// aapt resource value: 0x7f0e00cd
			public const int document_id = 2131624141;
			
			// aapt resource value: 0x7f0e0062
			public const int domain = 2131624034;
			
			// aapt resource value: 0x7f0e0063
			public const int domain_message1 = 2131624035;
			
			// aapt resource value: 0x7f0e0064
			public const int domain_message2 = 2131624036;
			
			// aapt resource value: 0x7f0e0066
			public const int domainname_hint = 2131624038;
			
			// aapt resource value: 0x7f0e0047
			public const int done = 2131624007;
			
			// aapt resource value: 0x7f0e008c
			public const int download_options = 2131624076;
			
			// aapt resource value: 0x7f0e008d
			public const int download_wifi = 2131624077;
			
			// aapt resource value: 0x7f0e003b
			public const int drawer_close = 2131623995;
			
			// aapt resource value: 0x7f0e003a
			public const int drawer_open = 2131623994;
			
			// aapt resource value: 0x7f0e004d
			public const int edit = 2131624013;
			
			// aapt resource value: 0x7f0e0155
			public const int eight_zero_evvedor_search_topic_text_1 = 2131624277;
			
			// aapt resource value: 0x7f0e0156
			public const int eight_zero_evvedor_search_topic_text_2 = 2131624278;
			
			// aapt resource value: 0x7f0e0157
			public const int eight_zero_evvedor_search_topic_text_3 = 2131624279;
			
			// aapt resource value: 0x7f0e0158
			public const int eight_zero_evvedor_search_topic_text_4 = 2131624280;
			
			// aapt resource value: 0x7f0e0159
			public const int eight_zero_evvedor_search_topic_text_5 = 2131624281;
			
			// aapt resource value: 0x7f0e015a
			public const int eight_zero_evvedor_search_topic_text_6 = 2131624282;
			
			// aapt resource value: 0x7f0e015b
			public const int eight_zero_evvedor_search_topic_text_7 = 2131624283;
			
			// aapt resource value: 0x7f0e015c
			public const int eight_zero_evvedor_search_topic_text_8 = 2131624284;
			
			// aapt resource value: 0x7f0e015d
			public const int eight_zero_evvedor_search_topic_text_9 = 2131624285;
			
			// aapt resource value: 0x7f0e018a
			public const int email = 2131624330;
			
			// aapt resource value: 0x7f0e003c
			public const int email_address = 2131623996;
			
			// aapt resource value: 0x7f0e01a3
			public const int end_date_req = 2131624355;
			
			// aapt resource value: 0x7f0e0185
			public const int enter_an_answer = 2131624325;
			
			// aapt resource value: 0x7f0e01b1
			public const int exclude_from_regulatory_reporting = 2131624369;
			
			// aapt resource value: 0x7f0e000e
			public const int expand_button_title = 2131623950;
			
			// aapt resource value: 0x7f0e018c
			public const int expiration_date = 2131624332;
			
			// aapt resource value: 0x7f0e0004
			public const int fab_transformation_scrim_behavior = 2131623940;
			
			// aapt resource value: 0x7f0e0005
			public const int fab_transformation_sheet_behavior = 2131623941;
			
			// aapt resource value: 0x7f0e00dd
			public const int feedback_category = 2131624157;
			
			// aapt resource value: 0x7f0e00df
			public const int feedback_category_type = 2131624159;
			
			// aapt resource value: 0x7f0e00de
			public const int feedback_message = 2131624158;
			
			// aapt resource value: 0x7f0e00d9
			public const int feedback_text_1 = 2131624153;
			
			// aapt resource value: 0x7f0e00da
			public const int feedback_text_2 = 2131624154;
			
			// aapt resource value: 0x7f0e00db
			public const int feedback_text_3 = 2131624155;
			
			// aapt resource value: 0x7f0e00dc
			public const int feedback_text_4 = 2131624156;
			
			// aapt resource value: 0x7f0e0195
			public const int filters_text_with_counter = 2131624341;
			
			// aapt resource value: 0x7f0e0188
			public const int first_name = 2131624328;
			
			// aapt resource value: 0x7f0e0181
			public const int font_size_prompt = 2131624321;
			
			// aapt resource value: 0x7f0e0048
			public const int from = 2131624008;
			
			// aapt resource value: 0x7f0e017d
			public const int full_page_same_label = 2131624317;
			
			// aapt resource value: 0x7f0e0175
			public const int generate_btn_text = 2131624309;
			
			// aapt resource value: 0x7f0e013e
			public const int generate_labels_text_1 = 2131624254;
			
			// aapt resource value: 0x7f0e0147
			public const int generate_labels_text_10 = 2131624263;
			
			// aapt resource value: 0x7f0e0148
			public const int generate_labels_text_11 = 2131624264;
			
			// aapt resource value: 0x7f0e0149
			public const int generate_labels_text_12 = 2131624265;
			
			// aapt resource value: 0x7f0e014a
			public const int generate_labels_text_13 = 2131624266;
			
			// aapt resource value: 0x7f0e013f
			public const int generate_labels_text_2 = 2131624255;
			
			// aapt resource value: 0x7f0e0140
			public const int generate_labels_text_3 = 2131624256;
			
			// aapt resource value: 0x7f0e0141
			public const int generate_labels_text_4 = 2131624257;
			
			// aapt resource value: 0x7f0e0142
			public const int generate_labels_text_5 = 2131624258;
			
			// aapt resource value: 0x7f0e0143
			public const int generate_labels_text_6 = 2131624259;
			
			// aapt resource value: 0x7f0e0144
			public const int generate_labels_text_7 = 2131624260;
			
			// aapt resource value: 0x7f0e0145
			public const int generate_labels_text_8 = 2131624261;
			
			// aapt resource value: 0x7f0e0146
			public const int generate_labels_text_9 = 2131624262;
			
			// aapt resource value: 0x7f0e00f3
			public const int generating_labels_topic = 2131624179;
			
			// aapt resource value: 0x7f0e0083
			public const int get_started = 2131624067;
			
			// aapt resource value: 0x7f0e0174
			public const int ghs_label_description = 2131624308;
			
			// aapt resource value: 0x7f0e017a
			public const int ghs_pictograms_coach_text = 2131624314;
			
			// aapt resource value: 0x7f0e00a0
			public const int group_filters = 2131624096;
			
			// aapt resource value: 0x7f0e00ea
			public const int help_chemical_inventory = 2131624170;
			
			// aapt resource value: 0x7f0e00e9
			public const int help_download_options = 2131624169;
			
			// aapt resource value: 0x7f0e0111
			public const int help_download_options_1 = 2131624209;
			
			// aapt resource value: 0x7f0e0112
			public const int help_download_options_2 = 2131624210;
			
			// aapt resource value: 0x7f0e00e0
			public const int help_ebinder = 2131624160;
			
			// aapt resource value: 0x7f0e00eb
			public const int help_managing_container = 2131624171;
			
			// aapt resource value: 0x7f0e00e4
			public const int help_product_summary = 2131624164;
			
			// aapt resource value: 0x7f0e00e6
			public const int help_save_remove = 2131624166;
			
			// aapt resource value: 0x7f0e010c
			public const int help_save_remove_1 = 2131624204;
			
			// aapt resource value: 0x7f0e010d
			public const int help_save_remove_2 = 2131624205;
			
			// aapt resource value: 0x7f0e010e
			public const int help_save_remove_3 = 2131624206;
			
			// aapt resource value: 0x7f0e00fe
			public const int help_save_remove_doc_1 = 2131624190;
			
			// aapt resource value: 0x7f0e00ff
			public const int help_save_remove_doc_2 = 2131624191;
			
			// aapt resource value: 0x7f0e0100
			public const int help_save_remove_doc_3 = 2131624192;
			
			// aapt resource value: 0x7f0e00e2
			public const int help_saving_remove_doc = 2131624162;
			
			// aapt resource value: 0x7f0e00ec
			public const int help_scan_searching_barcodes = 2131624172;
			
			// aapt resource value: 0x7f0e00e1
			public const int help_search_ebinder = 2131624161;
			
			// aapt resource value: 0x7f0e00f4
			public const int help_searching_ebinder_1 = 2131624180;
			
			// aapt resource value: 0x7f0e00fd
			public const int help_searching_ebinder_10 = 2131624189;
			
			// aapt resource value: 0x7f0e00f5
			public const int help_searching_ebinder_2 = 2131624181;
			
			// aapt resource value: 0x7f0e00f6
			public const int help_searching_ebinder_3 = 2131624182;
			
			// aapt resource value: 0x7f0e00f7
			public const int help_searching_ebinder_4 = 2131624183;
			
			// aapt resource value: 0x7f0e00f8
			public const int help_searching_ebinder_5 = 2131624184;
			
			// aapt resource value: 0x7f0e00f9
			public const int help_searching_ebinder_6 = 2131624185;
			
			// aapt resource value: 0x7f0e00fa
			public const int help_searching_ebinder_7 = 2131624186;
			
			// aapt resource value: 0x7f0e00fb
			public const int help_searching_ebinder_8 = 2131624187;
			
			// aapt resource value: 0x7f0e00fc
			public const int help_searching_ebinder_9 = 2131624188;
			
			// aapt resource value: 0x7f0e00e7
			public const int help_settings = 2131624167;
			
			// aapt resource value: 0x7f0e00e8
			public const int help_storage = 2131624168;
			
			// aapt resource value: 0x7f0e010f
			public const int help_storage_1 = 2131624207;
			
			// aapt resource value: 0x7f0e0110
			public const int help_storage_2 = 2131624208;
			
			// aapt resource value: 0x7f0e0101
			public const int help_view_summary_1 = 2131624193;
			
			// aapt resource value: 0x7f0e010a
			public const int help_view_summary_10 = 2131624202;
			
			// aapt resource value: 0x7f0e010b
			public const int help_view_summary_11 = 2131624203;
			
			// aapt resource value: 0x7f0e0102
			public const int help_view_summary_2 = 2131624194;
			
			// aapt resource value: 0x7f0e0103
			public const int help_view_summary_3 = 2131624195;
			
			// aapt resource value: 0x7f0e0104
			public const int help_view_summary_4 = 2131624196;
			
			// aapt resource value: 0x7f0e0105
			public const int help_view_summary_5 = 2131624197;
			
			// aapt resource value: 0x7f0e0106
			public const int help_view_summary_6 = 2131624198;
			
			// aapt resource value: 0x7f0e0107
			public const int help_view_summary_7 = 2131624199;
			
			// aapt resource value: 0x7f0e0108
			public const int help_view_summary_8 = 2131624200;
			
			// aapt resource value: 0x7f0e0109
			public const int help_view_summary_9 = 2131624201;
			
			// aapt resource value: 0x7f0e00e5
			public const int help_viewing = 2131624165;
			
			// aapt resource value: 0x7f0e0006
			public const int hide_bottom_view_on_scroll_behavior = 2131623942;
			
			// aapt resource value: 0x7f0e005d
			public const int home_ebinder_text = 2131624029;
			
			// aapt resource value: 0x7f0e0183
			public const int in_your_ebinder_btn = 2131624323;
			
			// aapt resource value: 0x7f0e019c
			public const int inactive = 2131624348;
			
			// aapt resource value: 0x7f0e00b2
			public const int incomplete_download = 2131624114;
			
			// aapt resource value: 0x7f0e00d7
			public const int inventory_coach = 2131624151;
			
			// aapt resource value: 0x7f0e01ad
			public const int inventory_data = 2131624365;
			
			// aapt resource value: 0x7f0e017b
			public const int label_data_field_coach_text = 2131624315;
			
			// aapt resource value: 0x7f0e0177
			public const int label_next = 2131624311;
			
			// aapt resource value: 0x7f0e0178
			public const int label_previous = 2131624312;
			
			// aapt resource value: 0x7f0e0043
			public const int label_quantity = 2131624003;
			
			// aapt resource value: 0x7f0e0176
			public const int label_size_coach = 2131624310;
			
			// aapt resource value: 0x7f0e00d0
			public const int language = 2131624144;
			
			// aapt resource value: 0x7f0e00d2
			public const int last_changed = 2131624146;
			
			// aapt resource value: 0x7f0e0189
			public const int last_name = 2131624329;
			
			// aapt resource value: 0x7f0e00d3
			public const int last_verified = 2131624147;
			
			// aapt resource value: 0x7f0e004e
			public const int less = 2131624014;
			
			// aapt resource value: 0x7f0e00ab
			public const int loc_active = 2131624107;
			
			// aapt resource value: 0x7f0e00ac
			public const int loc_inactive = 2131624108;
			
			// aapt resource value: 0x7f0e0187
			public const int location = 2131624327;
			
			// aapt resource value: 0x7f0e009f
			public const int location_filters = 2131624095;
			
			// aapt resource value: 0x7f0e01ab
			public const int location_req = 2131624363;
			
			// aapt resource value: 0x7f0e0068
			public const int login = 2131624040;
			
			// aapt resource value: 0x7f0e0069
			public const int loginMessage1 = 2131624041;
			
			// aapt resource value: 0x7f0e006a
			public const int loginMessage2 = 2131624042;
			
			// aapt resource value: 0x7f0e006e
			public const int login_url_message = 2131624046;
			
			// aapt resource value: 0x7f0e005b
			public const int login_username_password = 2131624027;
			
			// aapt resource value: 0x7f0e003e
			public const int logout = 2131623998;
			
			// aapt resource value: 0x7f0e0119
			public const int managing_container1 = 2131624217;
			
			// aapt resource value: 0x7f0e011a
			public const int managing_container2 = 2131624218;
			
			// aapt resource value: 0x7f0e011b
			public const int managing_container3 = 2131624219;
			
			// aapt resource value: 0x7f0e011c
			public const int managing_container4 = 2131624220;
			
			// aapt resource value: 0x7f0e011d
			public const int managing_container5 = 2131624221;
			
			// aapt resource value: 0x7f0e011e
			public const int managing_container6 = 2131624222;
			
			// aapt resource value: 0x7f0e011f
			public const int managing_container7 = 2131624223;
			
			// aapt resource value: 0x7f0e0120
			public const int managing_container_nine_1 = 2131624224;
			
			// aapt resource value: 0x7f0e0129
			public const int managing_container_nine_10 = 2131624233;
			
			// aapt resource value: 0x7f0e0121
			public const int managing_container_nine_2 = 2131624225;
			
			// aapt resource value: 0x7f0e0122
			public const int managing_container_nine_3 = 2131624226;
			
			// aapt resource value: 0x7f0e0123
			public const int managing_container_nine_4 = 2131624227;
			
			// aapt resource value: 0x7f0e0124
			public const int managing_container_nine_5 = 2131624228;
			
			// aapt resource value: 0x7f0e0125
			public const int managing_container_nine_6 = 2131624229;
			
			// aapt resource value: 0x7f0e0126
			public const int managing_container_nine_7 = 2131624230;
			
			// aapt resource value: 0x7f0e0127
			public const int managing_container_nine_8 = 2131624231;
			
			// aapt resource value: 0x7f0e0128
			public const int managing_container_nine_9 = 2131624232;
			
			// aapt resource value: 0x7f0e00c1
			public const int manufacturer = 2131624129;
			
			// aapt resource value: 0x7f0e00c2
			public const int manufacturer_alias = 2131624130;
			
			// aapt resource value: 0x7f0e0046
			public const int more = 2131624006;
			
			// aapt resource value: 0x7f0e0198
			public const int move = 2131624344;
			
			// aapt resource value: 0x7f0e019e
			public const int move_date_coach = 2131624350;
			
			// aapt resource value: 0x7f0e019f
			public const int move_date_coach_2 = 2131624351;
			
			// aapt resource value: 0x7f0e00ed
			public const int evvedor_search_section = 2131624173;
			
			// aapt resource value: 0x7f0e00ba
			public const int evvedor_search_tip_one = 2131624122;
			
			// aapt resource value: 0x7f0e00bc
			public const int evvedor_search_tip_three = 2131624124;
			
			// aapt resource value: 0x7f0e00bb
			public const int evvedor_search_tip_two = 2131624123;
			
			// aapt resource value: 0x7f0e00ee
			public const int evvedor_search_topic = 2131624174;
			
			// aapt resource value: 0x7f0e012e
			public const int evvedor_search_topic_text_1 = 2131624238;
			
			// aapt resource value: 0x7f0e012f
			public const int evvedor_search_topic_text_2 = 2131624239;
			
			// aapt resource value: 0x7f0e0130
			public const int evvedor_search_topic_text_3 = 2131624240;
			
			// aapt resource value: 0x7f0e0131
			public const int evvedor_search_topic_text_4 = 2131624241;
			
			// aapt resource value: 0x7f0e0132
			public const int evvedor_search_topic_text_5 = 2131624242;
			
			// aapt resource value: 0x7f0e0133
			public const int evvedor_search_topic_text_6 = 2131624243;
			
			// aapt resource value: 0x7f0e0134
			public const int evvedor_search_topic_text_7 = 2131624244;
			
			// aapt resource value: 0x7f0e0007
			public const int mtrl_chip_close_icon_content_description = 2131623943;
			
			// aapt resource value: 0x7f0e0094
			public const int name = 2131624084;
			
			// aapt resource value: 0x7f0e0053
			public const int newpassword = 2131624019;
			
			// aapt resource value: 0x7f0e003d
			public const int newpassword_message = 2131623997;
			
			// aapt resource value: 0x7f0e0065
			public const int next = 2131624037;
			
			// aapt resource value: 0x7f0e014b
			public const int nine_zero_evvedor_search_topic_text_1 = 2131624267;
			
			// aapt resource value: 0x7f0e0154
			public const int nine_zero_evvedor_search_topic_text_10 = 2131624276;
			
			// aapt resource value: 0x7f0e014c
			public const int nine_zero_evvedor_search_topic_text_2 = 2131624268;
			
			// aapt resource value: 0x7f0e014d
			public const int nine_zero_evvedor_search_topic_text_3 = 2131624269;
			
			// aapt resource value: 0x7f0e014e
			public const int nine_zero_evvedor_search_topic_text_4 = 2131624270;
			
			// aapt resource value: 0x7f0e014f
			public const int nine_zero_evvedor_search_topic_text_5 = 2131624271;
			
			// aapt resource value: 0x7f0e0150
			public const int nine_zero_evvedor_search_topic_text_6 = 2131624272;
			
			// aapt resource value: 0x7f0e0151
			public const int nine_zero_evvedor_search_topic_text_7 = 2131624273;
			
			// aapt resource value: 0x7f0e0152
			public const int nine_zero_evvedor_search_topic_text_8 = 2131624274;
			
			// aapt resource value: 0x7f0e0153
			public const int nine_zero_evvedor_search_topic_text_9 = 2131624275;
			
			// aapt resource value: 0x7f0e00d8
			public const int no_document_location = 2131624152;
			
			// aapt resource value: 0x7f0e0067
			public const int no_domain = 2131624039;
			
			// aapt resource value: 0x7f0e0190
			public const int no_photo = 2131624336;
			
			// aapt resource value: 0x7f0e00b9
			public const int no_saved_documents = 2131624121;
			
			// aapt resource value: 0x7f0e005c
			public const int no_username_password = 2131624028;
			
			// aapt resource value: 0x7f0e000f
			public const int not_set = 2131623951;
			
			// aapt resource value: 0x7f0e0097
			public const int notification_options = 2131624087;
			
			// aapt resource value: 0x7f0e0098
			public const int notification_setting = 2131624088;
			
			// aapt resource value: 0x7f0e0184
			public const int null_location_search = 2131624324;
			
			// aapt resource value: 0x7f0e00b3
			public const int null_result_msg = 2131624115;
			
			// aapt resource value: 0x7f0e00a3
			public const int offline_filters = 2131624099;
			
			// aapt resource value: 0x7f0e00b8
			public const int offline_search_tip = 2131624120;
			
			// aapt resource value: 0x7f0e0036
			public const int ok = 2131623990;
			
			// aapt resource value: 0x7f0e0054
			public const int oldpassword = 2131624020;
			
			// aapt resource value: 0x7f0e01bc
			public const int override_wip = 2131624380;
			
			// aapt resource value: 0x7f0e006c
			public const int password_hint = 2131624044;
			
			// aapt resource value: 0x7f0e0008
			public const int password_toggle_content_description = 2131623944;
			
			// aapt resource value: 0x7f0e0009
			public const int path_password_eye = 2131623945;
			
			// aapt resource value: 0x7f0e000a
			public const int path_password_eye_mask_strike_through = 2131623946;
			
			// aapt resource value: 0x7f0e000b
			public const int path_password_eye_mask_visible = 2131623947;
			
			// aapt resource value: 0x7f0e000c
			public const int path_password_strike_through = 2131623948;
			
			// aapt resource value: 0x7f0e01b0
			public const int physical_states = 2131624368;
			
			// aapt resource value: 0x7f0e0010
			public const int preference_copied = 2131623952;
			
			// aapt resource value: 0x7f0e01b5
			public const int pressure = 2131624373;
			
			// aapt resource value: 0x7f0e017c
			public const int print_one_label = 2131624316;
			
			// aapt resource value: 0x7f0e0180
			public const int print_option_diagram_coach_text = 2131624320;
			
			// aapt resource value: 0x7f0e0090
			public const int privacyPolicyTitle = 2131624080;
			
			// aapt resource value: 0x7f0e00cf
			public const int private_sds = 2131624143;
			
			// aapt resource value: 0x7f0e0164
			public const int product_card = 2131624292;
			
			// aapt resource value: 0x7f0e00c7
			public const int product_code = 2131624135;
			
			// aapt resource value: 0x7f0e0167
			public const int product_date = 2131624295;
			
			// aapt resource value: 0x7f0e00bf
			public const int product_details = 2131624127;
			
			// aapt resource value: 0x7f0e0165
			public const int product_manf = 2131624293;
			
			// aapt resource value: 0x7f0e00c0
			public const int product_name = 2131624128;
			
			// aapt resource value: 0x7f0e01ac
			public const int product_req = 2131624364;
			
			// aapt resource value: 0x7f0e0166
			public const int product_upc_code = 2131624294;
			
			// aapt resource value: 0x7f0e0056
			public const int pwd_req_1 = 2131624022;
			
			// aapt resource value: 0x7f0e0057
			public const int pwd_req_2 = 2131624023;
			
			// aapt resource value: 0x7f0e0058
			public const int pwd_req_3 = 2131624024;
			
			// aapt resource value: 0x7f0e0059
			public const int pwd_req_4 = 2131624025;
			
			// aapt resource value: 0x7f0e005a
			public const int pwd_req_5 = 2131624026;
			
			// aapt resource value: 0x7f0e0055
			public const int pwd_req_header = 2131624021;
			
			// aapt resource value: 0x7f0e0072
			public const int qr_code_login_btn = 2131624050;
			
			// aapt resource value: 0x7f0e0052
			public const int re_enter_password = 2131624018;
			
			// aapt resource value: 0x7f0e0179
			public const int re_order = 2131624313;
			
			// aapt resource value: 0x7f0e0045
			public const int recent_searches = 2131624005;
			
			// aapt resource value: 0x7f0e00a6
			public const int regFormat_filters = 2131624102;
			
			// aapt resource value: 0x7f0e00cc
			public const int regulatory_format = 2131624140;
			
			// aapt resource value: 0x7f0e0041
			public const int remove = 2131624001;
			
			// aapt resource value: 0x7f0e01c7
			public const int remove_from_collection = 2131624391;
			
			// aapt resource value: 0x7f0e00b1
			public const int remove_from_device = 2131624113;
			
			// aapt resource value: 0x7f0e0042
			public const int reset = 2131624002;
			
			// aapt resource value: 0x7f0e006d
			public const int resetpassword = 2131624045;
			
			// aapt resource value: 0x7f0e00a5
			public const int revisionDate_filters = 2131624101;
			
			// aapt resource value: 0x7f0e00ce
			public const int revision_date = 2131624142;
			
			// aapt resource value: 0x7f0e0173
			public const int right_to_know_text = 2131624307;
			
			// aapt resource value: 0x7f0e0033
			public const int save = 2131623987;
			
			// aapt resource value: 0x7f0e00b0
			public const int save_to_device = 2131624112;
			
			// aapt resource value: 0x7f0e0113
			public const int scan_search_1 = 2131624211;
			
			// aapt resource value: 0x7f0e0114
			public const int scan_search_2 = 2131624212;
			
			// aapt resource value: 0x7f0e0115
			public const int scan_search_3 = 2131624213;
			
			// aapt resource value: 0x7f0e0116
			public const int scan_search_4 = 2131624214;
			
			// aapt resource value: 0x7f0e0117
			public const int scan_search_5 = 2131624215;
			
			// aapt resource value: 0x7f0e0118
			public const int scan_search_6 = 2131624216;
			
			// aapt resource value: 0x7f0e00cb
			public const int sds_info = 2131624139;
			
			// aapt resource value: 0x7f0e009b
			public const int search_category = 2131624091;
			
			// aapt resource value: 0x7f0e009e
			public const int search_filters = 2131624094;
			
			// aapt resource value: 0x7f0e009c
			public const int search_hint = 2131624092;
			
			// aapt resource value: 0x7f0e002f
			public const int search_menu_title = 2131623983;
			
			// aapt resource value: 0x7f0e00b5
			public const int search_tip_one = 2131624117;
			
			// aapt resource value: 0x7f0e00b7
			public const int search_tip_three = 2131624119;
			
			// aapt resource value: 0x7f0e00b6
			public const int search_tip_two = 2131624118;
			
			// aapt resource value: 0x7f0e00b4
			public const int search_tips = 2131624116;
			
			// aapt resource value: 0x7f0e004b
			public const int select = 2131624011;
			
			// aapt resource value: 0x7f0e009d
			public const int select_all = 2131624093;
			
			// aapt resource value: 0x7f0e0186
			public const int select_an_answer = 2131624326;
			
			// aapt resource value: 0x7f0e016f
			public const int select_container_pressure = 2131624303;
			
			// aapt resource value: 0x7f0e016e
			public const int select_container_status = 2131624302;
			
			// aapt resource value: 0x7f0e0170
			public const int select_container_temperature = 2131624304;
			
			// aapt resource value: 0x7f0e004a
			public const int select_date = 2131624010;
			
			// aapt resource value: 0x7f0e00ae
			public const int select_group = 2131624110;
			
			// aapt resource value: 0x7f0e00af
			public const int select_location = 2131624111;
			
			// aapt resource value: 0x7f0e017f
			public const int select_starting_label = 2131624319;
			
			// aapt resource value: 0x7f0e00a9
			public const int select_status = 2131624105;
			
			// aapt resource value: 0x7f0e0136
			public const int sharing_document_text_1 = 2131624246;
			
			// aapt resource value: 0x7f0e00f0
			public const int sharing_document_topic = 2131624176;
			
			// aapt resource value: 0x7f0e0135
			public const int sharing_documents_text_1 = 2131624245;
			
			// aapt resource value: 0x7f0e00ef
			public const int sharing_documents_topic = 2131624175;
			
			// aapt resource value: 0x7f0e0037
			public const int skip = 2131623991;
			
			// aapt resource value: 0x7f0e00ad
			public const int sort_by = 2131624109;
			
			// aapt resource value: 0x7f0e00a4
			public const int sort_by_filter = 2131624100;
			
			// aapt resource value: 0x7f0e012a
			public const int sort_ebinder_1 = 2131624234;
			
			// aapt resource value: 0x7f0e012b
			public const int sort_ebinder_2 = 2131624235;
			
			// aapt resource value: 0x7f0e012c
			public const int sort_ebinder_3 = 2131624236;
			
			// aapt resource value: 0x7f0e012d
			public const int sort_ebinder_4 = 2131624237;
			
			// aapt resource value: 0x7f0e00e3
			public const int sorting_your_ebinder = 2131624163;
			
			// aapt resource value: 0x7f0e01af
			public const int specific_gravity = 2131624367;
			
			// aapt resource value: 0x7f0e01a4
			public const int start_date_req = 2131624356;
			
			// aapt resource value: 0x7f0e0030
			public const int status_bar_notification_info_overflow = 2131623984;
			
			// aapt resource value: 0x7f0e00a1
			public const int status_filters = 2131624097;
			
			// aapt resource value: 0x7f0e01a5
			public const int status_req = 2131624357;
			
			// aapt resource value: 0x7f0e016b
			public const int status_text = 2131624299;
			
			// aapt resource value: 0x7f0e0088
			public const int storage_ebinder = 2131624072;
			
			// aapt resource value: 0x7f0e008a
			public const int storage_free = 2131624074;
			
			// aapt resource value: 0x7f0e0087
			public const int storage_heading = 2131624071;
			
			// aapt resource value: 0x7f0e01b2
			public const int storage_location_confidential = 2131624370;
			
			// aapt resource value: 0x7f0e0089
			public const int storage_mycontent = 2131624073;
			
			// aapt resource value: 0x7f0e0034
			public const int submit = 2131623988;
			
			// aapt resource value: 0x7f0e0044
			public const int suggestions = 2131624004;
			
			// aapt resource value: 0x7f0e0011
			public const int summary_collapsed_preference_list = 2131623953;
			
			// aapt resource value: 0x7f0e00c3
			public const int supplier = 2131624131;
			
			// aapt resource value: 0x7f0e00c6
			public const int synonyms = 2131624134;
			
			// aapt resource value: 0x7f0e0193
			public const int take_photo = 2131624339;
			
			// aapt resource value: 0x7f0e01b4
			public const int temperature = 2131624372;
			
			// aapt resource value: 0x7f0e0091
			public const int termsofuseTitle = 2131624081;
			
			// aapt resource value: 0x7f0e01b6
			public const int tier_2_data = 2131624374;
			
			// aapt resource value: 0x7f0e01c0
			public const int tier_ii_impact_coach_text = 2131624384;
			
			// aapt resource value: 0x7f0e0049
			public const int to = 2131624009;
			
			// aapt resource value: 0x7f0e01c1
			public const int total_containers = 2131624385;
			
			// aapt resource value: 0x7f0e01b3
			public const int trade_secret = 2131624371;
			
			// aapt resource value: 0x7f0e0073
			public const int tutorial_1_msg1 = 2131624051;
			
			// aapt resource value: 0x7f0e0074
			public const int tutorial_1_msg2 = 2131624052;
			
			// aapt resource value: 0x7f0e0075
			public const int tutorial_1_msg3 = 2131624053;
			
			// aapt resource value: 0x7f0e0076
			public const int tutorial_1_msg4 = 2131624054;
			
			// aapt resource value: 0x7f0e0077
			public const int tutorial_2_msg1 = 2131624055;
			
			// aapt resource value: 0x7f0e0078
			public const int tutorial_2_msg2 = 2131624056;
			
			// aapt resource value: 0x7f0e0079
			public const int tutorial_2_msg3 = 2131624057;
			
			// aapt resource value: 0x7f0e007a
			public const int tutorial_2_msg4 = 2131624058;
			
			// aapt resource value: 0x7f0e007b
			public const int tutorial_2_msg5 = 2131624059;
			
			// aapt resource value: 0x7f0e007c
			public const int tutorial_3_msg1 = 2131624060;
			
			// aapt resource value: 0x7f0e007d
			public const int tutorial_3_msg2 = 2131624061;
			
			// aapt resource value: 0x7f0e007e
			public const int tutorial_3_msg3 = 2131624062;
			
			// aapt resource value: 0x7f0e007f
			public const int tutorial_3_msg4 = 2131624063;
			
			// aapt resource value: 0x7f0e0080
			public const int tutorial_3_msg5 = 2131624064;
			
			// aapt resource value: 0x7f0e0081
			public const int tutorial_4_msg1 = 2131624065;
			
			// aapt resource value: 0x7f0e0082
			public const int tutorial_4_msg2 = 2131624066;
			
			// aapt resource value: 0x7f0e0084
			public const int tutorial_5_msg1 = 2131624068;
			
			// aapt resource value: 0x7f0e0085
			public const int tutorial_5_msg2 = 2131624069;
			
			// aapt resource value: 0x7f0e0086
			public const int tutorial_5_msg3 = 2131624070;
			
			// aapt resource value: 0x7f0e00c5
			public const int un_na = 2131624133;
			
			// aapt resource value: 0x7f0e01a6
			public const int uom = 2131624358;
			
			// aapt resource value: 0x7f0e00c8
			public const int upc_code = 2131624136;
			
			// aapt resource value: 0x7f0e01a1
			public const int usage_date = 2131624353;
			
			// aapt resource value: 0x7f0e01bd
			public const int use_system_wip = 2131624381;
			
			// aapt resource value: 0x7f0e006b
			public const int username_hint = 2131624043;
			
			// aapt resource value: 0x7f0e0012
			public const int v7_preference_off = 2131623954;
			
			// aapt resource value: 0x7f0e0013
			public const int v7_preference_on = 2131623955;
			
			// aapt resource value: 0x7f0e01ae
			public const int vapor_density = 2131624366;
			
			// aapt resource value: 0x7f0e00be
			public const int view_inventory = 2131624126;
			
			// aapt resource value: 0x7f0e0137
			public const int view_inventory_help_text_1 = 2131624247;
			
			// aapt resource value: 0x7f0e0138
			public const int view_inventory_help_text_2 = 2131624248;
			
			// aapt resource value: 0x7f0e0139
			public const int view_inventory_help_text_3 = 2131624249;
			
			// aapt resource value: 0x7f0e00f1
			public const int view_inventory_topic = 2131624177;
			
			// aapt resource value: 0x7f0e00bd
			public const int view_pdf = 2131624125;
			
			// aapt resource value: 0x7f0e004f
			public const int view_product_details = 2131624015;
			
			// aapt resource value: 0x7f0e019d
			public const int waste = 2131624349;
			
			// aapt resource value: 0x7f0e0092
			public const int websiteTitle = 2131624082;
			
			// aapt resource value: 0x7f0e01a2
			public const int weight_in_pounds = 2131624354;
			
			// aapt resource value: 0x7f0e0070
			public const int what_is_company_link = 2131624048;
			
			// aapt resource value: 0x7f0e0071
			public const int what_is_company_link_qrcode = 2131624049;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
