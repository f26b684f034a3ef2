#pragma warning disable 1591

namespace FenviVio.Daily.Droid {
	/// <summary>
	///  AUTO-GENERATED CLASS - DO NOT EDIT
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues(){
		}
		
		public partial class Attribute {
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int appIcon = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int button_beratung = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int button_essen = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int button_konzept = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int button_trinken = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int drinkSizesTransparentGradient = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int drinkViewWaterGradient = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int icon_minus = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int icon_plus = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int icon_plus_voll = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int icons_Eier = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int icons_Fisch = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int icons_Fleisch = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int icons_Gefluegel = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int icons_Huelsenfruechte = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int icons_Joghurt = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int icons_Kaese = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int icons_Kreis = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int icons_Kreis_full = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int icons_Kreis_Leer = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int icons_Meeresfruechte = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int icons_Milch = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int icons_Nuss = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int icons_Pilze = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int icons_Samen = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int icons_Soja_Joghurt = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int icons_Soja_Keimling = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int icons_Soja_Milch = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int icons_Sprossen = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int icons_Ziege = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int notification_essen = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int proteinLayoutGrayGradient = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int splash = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int Body = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int Fish_Char = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int Fish_Cod = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int Fish_Herring = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int Fish_Perch = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int Fish_Salmon = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int Fish_Sardine = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int Fish_Seafood = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int Fish_Sole = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int Fish_Trout = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int Fish_Tuna = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int Icon = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int Mnf_Cheese = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int Mnf_CottageCheese = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int Mnf_Eggs = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int Mnf_Yogurt = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int Poultry_Duck = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int Poultry_Turkey = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int Settings = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int StartBowl = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int Stop = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int WhiteRound = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int Poultry_Chicken = 2130837559;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Id {
			
			// aapt resource value: 0x7f080009
			public const int AmountLayout = 2131230729;
			
			// aapt resource value: 0x7f080007
			public const int AmountTextView = 2131230727;
			
			// aapt resource value: 0x7f080011
			public const int ControlLinearLayout = 2131230737;
			
			// aapt resource value: 0x7f080017
			public const int CounterButton = 2131230743;
			
			// aapt resource value: 0x7f080005
			public const int Divider = 2131230725;
			
			// aapt resource value: 0x7f080012
			public const int DividerLayout = 2131230738;
			
			// aapt resource value: 0x7f080000
			public const int DrinkLayout = 2131230720;
			
			// aapt resource value: 0x7f08000a
			public const int DrinkScrollView = 2131230730;
			
			// aapt resource value: 0x7f080019
			public const int ExpandedlinearLayout = 2131230745;
			
			// aapt resource value: 0x7f080001
			public const int HeaderLayout = 2131230721;
			
			// aapt resource value: 0x7f08000c
			public const int InnerTextView = 2131230732;
			
			// aapt resource value: 0x7f080008
			public const int LiterTextView = 2131230728;
			
			// aapt resource value: 0x7f08000f
			public const int MainLayout = 2131230735;
			
			// aapt resource value: 0x7f08001f
			public const int MainWebView = 2131230751;
			
			// aapt resource value: 0x7f080018
			public const int MealContentsScrollView = 2131230744;
			
			// aapt resource value: 0x7f080002
			public const int MinusButton = 2131230722;
			
			// aapt resource value: 0x7f080004
			public const int PlusButton = 2131230724;
			
			// aapt resource value: 0x7f08001b
			public const int ScrollContentlinearLayout = 2131230747;
			
			// aapt resource value: 0x7f080016
			public const int SelectedProteinButton = 2131230742;
			
			// aapt resource value: 0x7f08001c
			public const int SettingsLayout = 2131230748;
			
			// aapt resource value: 0x7f080003
			public const int SizePicker = 2131230723;
			
			// aapt resource value: 0x7f080014
			public const int TimePrefixTextView = 2131230740;
			
			// aapt resource value: 0x7f080015
			public const int TimeTextView = 2131230741;
			
			// aapt resource value: 0x7f080013
			public const int TitleTextView = 2131230739;
			
			// aapt resource value: 0x7f08001a
			public const int TriangleLayout = 2131230746;
			
			// aapt resource value: 0x7f080006
			public const int WaterLayout = 2131230726;
			
			// aapt resource value: 0x7f08001d
			public const int WeightEditText = 2131230749;
			
			// aapt resource value: 0x7f08000b
			public const int buttonImg = 2131230731;
			
			// aapt resource value: 0x7f080010
			public const int fragmentContainer = 2131230736;
			
			// aapt resource value: 0x7f08001e
			public const int imageView1 = 2131230750;
			
			// aapt resource value: 0x7f08000d
			public const int text = 2131230733;
			
			// aapt resource value: 0x7f08000e
			public const int text2 = 2131230734;
			
			// aapt resource value: 0x7f080020
			public const int webview = 2131230752;
			
			// aapt resource value: 0x7f080021
			public const int ExpandCollapseButton = 2131230753;
			
			// aapt resource value: 0x7f080022
			public const int LinearOfImages = 2131230754;
			
			// aapt resource value: 0x7f080023
			public const int MealTimePrefixStartTextView = 2131230755;
			
			// aapt resource value: 0x7f080024
			public const int MealTimeTextView = 2131230756;
			
			// aapt resource value: 0x7f080025
			public const int MealTitle = 2131230757;
			
			// aapt resource value: 0x7f080026
			public const int SelectionOfProteinLayout = 2131230758;
			
			// aapt resource value: 0x7f080027
			public const int StartStopButton = 2131230759;
			
			// aapt resource value: 0x7f080028
			public const int amountLinearLayout = 2131230760;
			
			// aapt resource value: 0x7f080029
			public const int amountTextView = 2131230761;
			
			// aapt resource value: 0x7f08002a
			public const int drinkScrollView = 2131230762;
			
			// aapt resource value: 0x7f08002b
			public const int imageButtonAdd = 2131230763;
			
			// aapt resource value: 0x7f08002c
			public const int imageButtonSubtract = 2131230764;
			
			// aapt resource value: 0x7f08002d
			public const int numberPickerSize = 2131230765;
			
			// aapt resource value: 0x7f08002e
			public const int waterframLayout = 2131230766;
			
			// aapt resource value: 0x7f08002f
			public const int weighTextBox = 2131230767;
			
			// aapt resource value: 0x7f080030
			public const int imgBtnWithText = 2131230768;
			
			// aapt resource value: 0x7f080031
			public const int txtBtnWithText = 2131230769;
			
			// aapt resource value: 0x7f080032
			public const int txtTitle1 = 2131230770;
			
			// aapt resource value: 0x7f080033
			public const int txtTitle2 = 2131230771;
			
			// aapt resource value: 0x7f080034
			public const int linearLayout1 = 2131230772;
			
			// aapt resource value: 0x7f080035
			public const int webView1 = 2131230773;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f030000
			public const int DrinkSectionView = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int DrinkView = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int ImageButtonWithText = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int Main = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int MealSectionView = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int MealView = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int ProteinsScrollView = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int SettingsDrinkView = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int Splash = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int WelcomeView = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int Drink = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int DrinkSettings = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int Drinks = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int ExpandedProteinSelectionLayout = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int MealControlLayout = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int WelcomeLayout = 2130903055;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class Menu {
			
			// aapt resource value: 0x7f070000
			public const int menuDrinkView = 2131165184;
			
			// aapt resource value: 0x7f070001
			public const int Drink = 2131165185;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public partial class Raw {
			
			// aapt resource value: 0x7f040000
			public const int contact = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int welcome = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int body = 2130968578;
			
			static Raw() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw() {
			}
		}
		
		public partial class String {
			
			// aapt resource value: 0x7f05002b
			public const int contact_title = 2131034155;
			
			// aapt resource value: 0x7f050027
			public const int drink_done = 2131034151;
			
			// aapt resource value: 0x7f050025
			public const int drink_liter = 2131034149;
			
			// aapt resource value: 0x7f050026
			public const int drink_settings = 2131034150;
			
			// aapt resource value: 0x7f050029
			public const int drink_settingsText = 2131034153;
			
			// aapt resource value: 0x7f050028
			public const int drink_settingsTitle = 2131034152;
			
			// aapt resource value: 0x7f05002a
			public const int drink_settingsWeight = 2131034154;
			
			// aapt resource value: 0x7f050024
			public const int drink_title = 2131034148;
			
			// aapt resource value: 0x7f050001
			public const int global_cancel = 2131034113;
			
			// aapt resource value: 0x7f050000
			public const int global_ok = 2131034112;
			
			// aapt resource value: 0x7f050009
			public const int meal_at = 2131034121;
			
			// aapt resource value: 0x7f050006
			public const int meal_breakfast = 2131034118;
			
			// aapt resource value: 0x7f050008
			public const int meal_dinner = 2131034120;
			
			// aapt resource value: 0x7f05000f
			public const int meal_doFiveHoursBreak = 2131034127;
			
			// aapt resource value: 0x7f050012
			public const int meal_dontUseProteinTwice = 2131034130;
			
			// aapt resource value: 0x7f05000b
			public const int meal_finishPreviousMeal = 2131034123;
			
			// aapt resource value: 0x7f05000a
			public const int meal_from = 2131034122;
			
			// aapt resource value: 0x7f050007
			public const int meal_lunch = 2131034119;
			
			// aapt resource value: 0x7f050019
			public const int meal_protein_cheese = 2131034137;
			
			// aapt resource value: 0x7f05001c
			public const int meal_protein_eggs = 2131034140;
			
			// aapt resource value: 0x7f050013
			public const int meal_protein_fish = 2131034131;
			
			// aapt resource value: 0x7f050023
			public const int meal_protein_germBud = 2131034147;
			
			// aapt resource value: 0x7f05001a
			public const int meal_protein_legume = 2131034138;
			
			// aapt resource value: 0x7f050017
			public const int meal_protein_meat = 2131034135;
			
			// aapt resource value: 0x7f050015
			public const int meal_protein_milkProducts = 2131034133;
			
			// aapt resource value: 0x7f05001b
			public const int meal_protein_mushrooms = 2131034139;
			
			// aapt resource value: 0x7f050022
			public const int meal_protein_nuts = 2131034146;
			
			// aapt resource value: 0x7f050018
			public const int meal_protein_poultry = 2131034136;
			
			// aapt resource value: 0x7f050014
			public const int meal_protein_seafood = 2131034132;
			
			// aapt resource value: 0x7f050021
			public const int meal_protein_seeds = 2131034145;
			
			// aapt resource value: 0x7f05001d
			public const int meal_protein_sheepAndGoat = 2131034141;
			
			// aapt resource value: 0x7f05001e
			public const int meal_protein_soya1 = 2131034142;
			
			// aapt resource value: 0x7f05001f
			public const int meal_protein_soya2 = 2131034143;
			
			// aapt resource value: 0x7f050020
			public const int meal_protein_soya3 = 2131034144;
			
			// aapt resource value: 0x7f050016
			public const int meal_protein_yoghurt = 2131034134;
			
			// aapt resource value: 0x7f050011
			public const int meal_proteinCannotBeChanged = 2131034129;
			
			// aapt resource value: 0x7f050010
			public const int meal_restartMeal = 2131034128;
			
			// aapt resource value: 0x7f05000c
			public const int meal_selectProtein = 2131034124;
			
			// aapt resource value: 0x7f050004
			public const int meal_start = 2131034116;
			
			// aapt resource value: 0x7f05000e
			public const int meal_startWithProtein = 2131034126;
			
			// aapt resource value: 0x7f050005
			public const int meal_stop = 2131034117;
			
			// aapt resource value: 0x7f05000d
			public const int meal_tenMinutesLeft = 2131034125;
			
			// aapt resource value: 0x7f050003
			public const int meal_title = 2131034115;
			
			// aapt resource value: 0x7f050002
			public const int welcome_title = 2131034114;
			
			// aapt resource value: 0x7f05002c
			public const int Meal_End = 2131034156;
			
			// aapt resource value: 0x7f05002d
			public const int Meal_Start = 2131034157;
			
			// aapt resource value: 0x7f05002e
			public const int OrganiseDay = 2131034158;
			
			// aapt resource value: 0x7f05002f
			public const int Settings = 2131034159;
			
			// aapt resource value: 0x7f050030
			public const int Protein_Trout = 2131034160;
			
			// aapt resource value: 0x7f050031
			public const int Protein_Char = 2131034161;
			
			// aapt resource value: 0x7f050032
			public const int Protein_Salmon = 2131034162;
			
			// aapt resource value: 0x7f050033
			public const int Protein_Tuna = 2131034163;
			
			// aapt resource value: 0x7f050034
			public const int Protein_Herring = 2131034164;
			
			// aapt resource value: 0x7f050035
			public const int Protein_Sardine = 2131034165;
			
			// aapt resource value: 0x7f050036
			public const int Protein_Cod = 2131034166;
			
			// aapt resource value: 0x7f050037
			public const int Protein_Sole = 2131034167;
			
			// aapt resource value: 0x7f050038
			public const int Protein_Perch = 2131034168;
			
			// aapt resource value: 0x7f050039
			public const int Protein_Seafood = 2131034169;
			
			// aapt resource value: 0x7f05003a
			public const int Protein_Eggs = 2131034170;
			
			// aapt resource value: 0x7f05003b
			public const int Protein_Yogurt = 2131034171;
			
			// aapt resource value: 0x7f05003c
			public const int Protein_Cheese = 2131034172;
			
			// aapt resource value: 0x7f05003d
			public const int Protein_Cottage_Cheese = 2131034173;
			
			// aapt resource value: 0x7f05003e
			public const int Protein_Chiken = 2131034174;
			
			// aapt resource value: 0x7f05003f
			public const int Protein_Turkey = 2131034175;
			
			// aapt resource value: 0x7f050040
			public const int Protein_Duck = 2131034176;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public partial class Style {
			
			// aapt resource value: 0x7f060002
			public const int Theme_MB_ActionBar = 2131099650;
			
			// aapt resource value: 0x7f060003
			public const int Theme_MB_ActionBar_Text = 2131099651;
			
			// aapt resource value: 0x7f060004
			public const int Theme_MB_ActionBarTab = 2131099652;
			
			// aapt resource value: 0x7f060001
			public const int Theme_MBTheme = 2131099649;
			
			// aapt resource value: 0x7f060000
			public const int Theme_Splash = 2131099648;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
	}
}
#pragma warning restore 1591
