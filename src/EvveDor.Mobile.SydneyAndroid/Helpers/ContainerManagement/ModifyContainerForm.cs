/*
 * Binds a container create or edit screen to a Container model and to a shared list of
 * inventory-data records, with the host activity deciding the mode: ModifyContainerActivity for
 * create, EditViewContainerActivity for edit. GetViewElement must run first, since it looks up
 * every widget, builds the inventory adapter, wires the handlers and, only when online, fills the
 * spinners. SetLayoutFieldsValue then copies the model into the fields, and
 * EnableDisableLayoutFields applies the viewer, edit-view and archived lock rules. Record 0 of the
 * list always tracks the initial amount, which is count times size at the start date. Status
 * changes in edit mode append or remove a trailing zero-amount record. Most user changes end by
 * calling ToggleOptionsMenu or SetCreateMenuItemText, so the host activity can refresh its menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.TextField;
using EvveDor.Mobile.Helpers;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.Resources;
using EvveDor.Mobile.SydneyAndroid;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Containers;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder;
using EvveDor.Mobile.SydneyAndroid.Activities.Locations;
using EvveDor.Mobile.SydneyAndroid.Adapters;
using EvveDor.Mobile.SydneyAndroid.Adapters.Container;
using EvveDor.Mobile.SydneyAndroid.Fragments.ContainerManagement;
using EvveDor.Mobile.SydneyAndroid.Models;
using Newtonsoft.Json;
using Plugin.Media.Abstractions;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using AppColor = EvveDor.Mobile.Resources.Color;
using Container = EvveDor.Mobile.Models.Containers.Container;
using Debug = System.Diagnostics.Debug;

namespace  EvveDor.Mobile.SydneyAndroid.Helpers.ContainerManagement
{
	public class ModifyContainerForm
	{
		/// <summary>
		/// Status codes compared against Container.status and against the integer Tag of the status
		/// spinner's selected view.
		/// </summary>
		private const int StatusNone = 0;
		private const int StatusActive = 1;
		private const int StatusArchived = 2;
		private const int StatusDisposed = 3;

		/// <summary>
		/// These public widget fields stay null until GetViewElement assigns them, and every other
		/// method that touches a widget assumes it has already run.
		/// </summary>
		public TextInputLayout containerNameLayout;
		public EditText containerName;
		public TextInputLayout productNameLayout;
		public EditText productName;
		public TextInputLayout locationNameLayout;
		public EditText locationName;
		public TextInputLayout containerCountLayout;
		public EditText containerCount;
		public TextInputLayout containerTypeLayout;
		public EditText containerType;
		public TextInputLayout containerSizeLayout;
		public EditText containerSize;
		public TextInputLayout containerUomLayout;
		public EditText containerUom;
		public TextInputLayout containerStatusLayout;
		public EditText containerStatus;
		public TextInputLayout startDateLayout;
		public EditText startDate;
		public TextInputLayout endDateLayout;
		public EditText endDate;
		public TextInputLayout expDateLayout;
		public EditText expDate;
		public EditText barcode;
		public EditText fName;
		public EditText lName;
		public TextInputLayout customFieldOneLayout;
		public EditText customFieldOne;
		public TextInputLayout customFieldTwoLayout;
		public EditText customFieldTwo;
		public EditText pressureField;
		public EditText temperatureField;
		public EditText physicalStatesField;
		public EditText specificGravityField;
		public EditText vaporDensityField;
		public SwitchCompat tradeSecretSwitch;
		public SwitchCompat locConfidentialSwitch;
		public SwitchCompat excludeRegSwitch;
		public Button AddPhotoBtn;
		public LinearLayout AddPhotoLayoutView;
		public ImageView containerImage;
		public LinearLayout containerImageLayout;
		public Spinner unitofMeasureSpinner;
		public Spinner typeSpinner;
		public Spinner statusSpinner;
		public Spinner pressureSpinner;
		public Spinner temperatureSpinner;
		public RecyclerView InventoryDataRecordRecyclerView;
		public Button InventoryDataAddBtn;
		public TextView ContainerTypeCoachTextView;
		public TextView UnitOfMeasureCoachTextView;
		public TextView ContainerSizeCoachTextView;

		/// <summary>
		/// Stays null until BuildTypesSpinner assigns it, and ContainerType_ItemSelected ignores
		/// events while it is null.
		/// </summary>
		private CustomSpinnerAdapter typeSpinnerAdapter;
		public Container Container { get; private set; }
		private BaseActivity MyContext { get; set; }
		/// <summary>
		/// Name typed into the "Add New" type dialog and read by AddNewContainerType; it is set
		/// from outside this class.
		/// </summary>
		public string NewContainerType { get; set; }
		private InventoryDataAdapter InventoryDataAdapter { get; set; }
		public AddEditInventoryDataDialogFragment InventoryDataDialog;
		/// <summary>
		/// Scratch list replaced by a new instance in each spinner-binding method, so each adapter
		/// keeps its own item list.
		/// </summary>
		private List<SpinnerItems> SpinnerItem { get; set; }
		/// <summary>
		/// The same list instance is handed to InventoryDataAdapter and to the add/edit dialogs, so
		/// every in-place change here is followed by a Notify call.
		/// </summary>
		private IList<InventoryDataRecord> InventoryDataRecords { get; set; }
		/// <summary>
		/// Set to true only by a user add, edit or delete of a record, not by the automatic updates
		/// of record 0 or the closing record.
		/// </summary>
		public bool InventoryDataChanged { get; set; }
		/// <summary>
		/// Status codes taken from the status spinner Tag; each selection shifts current into
		/// previous so the handler can react to transitions. Both start at StatusNone (0).
		/// </summary>
		private int previousSelected;
		private int currentlySelected;
		private Permissions.Indexing.Container Permissions { get; set; }

		/// <summary>
		/// Only stores the collaborators; no views are looked up until GetViewElement.
		/// </summary>
		public ModifyContainerForm(BaseActivity myContext, Container container,
			IList<InventoryDataRecord> inventoryDataRecords, Permissions.Indexing.Container permission)
		{
			MyContext = myContext;
			Container = container;
			InventoryDataRecords = inventoryDataRecords;
			InventoryDataChanged = false;
			Permissions = permission;
		}

		/// <summary>
		/// True only when the host is ModifyContainerActivity in Create or CreateAndDisable mode;
		/// every other host returns false.
		/// </summary>
		private bool IsCreateNew()
		{
			if (this.MyContext is ModifyContainerActivity)
			{
				ModifyContainerActivity myContext = (ModifyContainerActivity) MyContext;
				return (myContext.ModifyOption == ModifyContainerActivity.ModifyType.Create ||
				        myContext.ModifyOption == ModifyContainerActivity.ModifyType.CreateAndDisable);
			}
			return false;
		}

		private bool IsEdit()
		{
			return this.MyContext is EditViewContainerActivity;
		}

		/// <summary>
		/// Positive-button handler of the "Add New" type dialog. It casts the host to
		/// ModifyContainerActivity, the only host where the "Add New" entry is built, and rejects
		/// an empty name with a toast.
		/// </summary>
		public async void AddNewContainerType(object sender, DialogClickEventArgs e)
		{
			if (string.IsNullOrEmpty(NewContainerType))
			{
				Toast.MakeText(MyContext, "This field is required.", ToastLength.Short).Show();
				return;
			}

			ModifyContainerActivity myContext = (ModifyContainerActivity) MyContext;
			// The comparison ignores case through ToLower, so "drum" is reported as existing when
			// "Drum" is already in the list.
			var containerType = myContext.ModifyContainerHelper.ContainerTypes
				.Where(x => x.name.ToLower() == NewContainerType.ToLower())
				.SingleOrDefault();

			if (containerType == null)
			{
				try
				{
					// A non-null result is added to the helper's type list, and the spinner is
					// rebuilt so the new type appears just before "Add New". A null result changes
					// nothing and shows no message.
					var barcodeProperty = await ApplicationStart.BarcodePropertiesManager.AddContainerType(NewContainerType);

					if (barcodeProperty != null)
					{
						myContext.ModifyContainerHelper.ContainerTypes.Add(barcodeProperty);
						BuildTypesSpinner(IsCreateNew());
					}
				}
				catch (Exception)
				{
					Toast.MakeText(MyContext, "Something went wrong. Please try again.", ToastLength.Short).Show();
				}
			}
			else
			{
				Toast.MakeText(MyContext, "This Container Type already exists.", ToastLength.Short).Show();
			}
		}

		/// <summary>
		/// Returns the host helper's type list, or an empty list for any other host. Spinner
		/// positions match this list's indexes because BuildTypesSpinner adds items in the same
		/// order.
		/// </summary>
		private ICollection<Types> GetContainerType()
		{
			ICollection<Types> containerTypes = new List<Types>();
			if (MyContext is ModifyContainerActivity)
			{
				containerTypes = ((ModifyContainerActivity) MyContext).ModifyContainerHelper.ContainerTypes;
			}
			else if (MyContext is EditViewContainerActivity)
			{
				containerTypes = ((EditViewContainerActivity) MyContext).ModifyContainerHelper.ContainerTypes;
			}

			return containerTypes;
		}

		/// <summary>
		/// A position past the end of the type list yields null. In create mode that position is
		/// the trailing "Add New" item, so instead of setting text it opens the new-type dialog and
		/// returns early.
		/// </summary>
		private void ContainerType_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			if (typeSpinnerAdapter != null)
			{
				// The coach hint is shown whenever the first entry is selected.
				ContainerTypeCoachTextView.Visibility = e.Position == 0 ? ViewStates.Visible : ViewStates.Gone;
				var type = GetContainerType().ElementAtOrDefault(e.Position);
				if (type == null && MyContext is ModifyContainerActivity)
				{
					// the last item, "Add New": ask for the new type's name (dialog 30)
					App.DialogFragmentHelper = new DialogFragmentHelper(MyContext);
					App.DialogFragmentHelper.DialogID = 30;
					App.DialogFragmentHelper.ModifyContainerActivity = (ModifyContainerActivity) MyContext;
					App.DialogFragmentHelper.Show(((AndroidX.Fragment.App.FragmentActivity) MyContext).SupportFragmentManager, null);
					return;
				}
				// In edit mode a null type clears the text rather than opening a dialog.
				this.containerType.Text = type?.name ?? "";
				SetCreateMenuItemText();
				ToggleOptionsMenu();
			}
		}

		/// <summary>
		/// Builds items in type-list order. When not creating, it preselects the container's
		/// current type; when creating, it starts at 0 and appends a sentinel with ID -1. Example:
		/// types [Drum, Tote] in create mode give [Drum, Tote, Add New], and picking index 2 opens
		/// the dialog.
		/// </summary>
		private void BuildTypesSpinner(bool createNew)
		{
			int selectedIndex = 0;
			SpinnerItem = new List<SpinnerItems>();
			foreach (EvveDor.Mobile.Models.Containers.Types tmp in GetContainerType())
			{
				SpinnerItem.Add(new SpinnerItems {ID = tmp.user_id, Name = tmp.name});
				if (!createNew && tmp.name == Container.ContainerTypeName)
				{
					// FindIndex returns the first item with that name, so with duplicate names the
					// first one is selected.
					selectedIndex = SpinnerItem.FindIndex(item => item.Name == Container.ContainerTypeName);
				}
			}

			if (createNew)
			{
				SpinnerItem.Add(new SpinnerItems()
				{
					ID = -1,
					Name = "Add New",
				});
			}

			// The handler is attached before the adapter and SetSelection, so any selection event
			// the spinner raises for the initial item reaches it.
			this.typeSpinner.ItemSelected += ContainerType_ItemSelected;
			typeSpinnerAdapter = new CustomSpinnerAdapter(MyContext, SpinnerItem);
			typeSpinner.Adapter = typeSpinnerAdapter;
			typeSpinner.SetSelection(selectedIndex);
		}

		/// <summary>
		/// Same pattern with no placeholder, so spinner position i is ContainerUoms[i];
		/// ContainerUom_ItemSelected relies on that mapping.
		/// </summary>
		private void BindUomSpinner(bool createNew)
		{
			int selectedIndex = 0;
			this.unitofMeasureSpinner.ItemSelected += ContainerUom_ItemSelected;
			SpinnerItem = new List<SpinnerItems>();
			foreach (EvveDor.Mobile.Models.Containers.UnitofMeasure tmp in App.BarcodeManager.ContainerUoms)
			{
				SpinnerItem.Add(new SpinnerItems {ID = tmp.id, Name = tmp.name});
				if (!createNew && tmp.name == Container.ContainerUom)
				{
					selectedIndex = SpinnerItem.FindIndex(item => item.Name == Container.ContainerUom);
				}
			}

			unitofMeasureSpinner.Adapter = new CustomSpinnerAdapter(MyContext, SpinnerItem);
			unitofMeasureSpinner.SetSelection(selectedIndex);
		}

		/// <summary>
		/// Preselects the container's status only when the host is the edit activity; otherwise the
		/// first status is selected.
		/// </summary>
		private void BindStatusSpinner()
		{
			int selectedIndex = 0;
			this.statusSpinner.ItemSelected += ContainerStatus_ItemSelected;
			SpinnerItem = new List<SpinnerItems>();
			foreach (EvveDor.Mobile.Models.Containers.Status tmp in App.BarcodeManager.ContainerStatuses)
			{
				SpinnerItem.Add(new SpinnerItems
				{
					ID = tmp.id, Name = tmp.name
				});
				if (IsEdit() && tmp.name == Container.ContainerStatus)
				{
					selectedIndex = SpinnerItem.FindIndex(item => item.Name == Container.ContainerStatus);
				}
			}

			statusSpinner.Adapter = new CustomSpinnerAdapter(MyContext, SpinnerItem);
			statusSpinner.SetSelection(selectedIndex);
		}

		/// <summary>
		/// A "Select Pressure" placeholder with ID 0 sits at position 0, so position p is
		/// ContainerPressures[p - 1]. Example: pressures [Low, High] give positions 0 placeholder,
		/// 1 Low, 2 High.
		/// </summary>
		private void BindPressureSpinner(bool createNew)
		{
			int selectedIndex = 0;
			this.pressureSpinner.ItemSelected += PressureSpinner_ItemSelected;
			SpinnerItem = new List<SpinnerItems>();
			SpinnerItem.Add(new SpinnerItems
			{
				ID = 0, Name = "Select Pressure"
			});
			foreach (EvveDor.Mobile.Models.Containers.Pressure tmp in App.BarcodeManager.ContainerPressures)
			{
				SpinnerItem.Add(new SpinnerItems { ID = tmp.id, Name = tmp.name });
				if (!createNew && tmp.name == Container.ContainerPressure)
				{
					selectedIndex = SpinnerItem.FindIndex(item => item.Name == Container.ContainerPressure);
				}
			}

			pressureSpinner.Adapter = new CustomSpinnerAdapter(MyContext, SpinnerItem);
			pressureSpinner.SetSelection(selectedIndex);
		}

		/// <summary>
		/// Same placeholder layout as the pressure spinner, so position p maps to
		/// ContainerTemperatures[p - 1].
		/// </summary>
		private void BindTemperatureSpinner(bool createNew)
		{
			int selectedIndex = 0;
			this.temperatureSpinner.ItemSelected += TemperatureSpinner_ItemSelected;
			SpinnerItem = new List<SpinnerItems>();
			SpinnerItem.Add(new SpinnerItems
			{
				ID = 0, Name = "Select Temperature"
			});
			foreach (EvveDor.Mobile.Models.Containers.Temperature tmp in App.BarcodeManager.ContainerTemperatures)
			{
				SpinnerItem.Add(new SpinnerItems { ID = tmp.id, Name = tmp.name });
				if (!createNew && tmp.name == Container.ContainerTemp)
				{
					selectedIndex = SpinnerItem.FindIndex(item => item.Name == Container.ContainerTemp);
				}
			}

			temperatureSpinner.Adapter = new CustomSpinnerAdapter(MyContext, SpinnerItem);
			temperatureSpinner.SetSelection(selectedIndex);
		}

		/// <summary>
		/// Position 0 is the placeholder and leaves the text untouched, so a loaded pressure is not
		/// cleared when the placeholder is selected.
		/// </summary>
		private void PressureSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			if (e.Position > 0)
			{
				this.pressureField.Text = App.BarcodeManager.ContainerPressures.ElementAtOrDefault(e.Position - 1).name;
				ToggleOptionsMenu();
			}
		}
		private void TemperatureSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			if (e.Position > 0)
			{
				this.temperatureField.Text = App.BarcodeManager.ContainerTemperatures.ElementAtOrDefault(e.Position - 1)
					.name;
				ToggleOptionsMenu();
			}
		}

		/// <summary>
		/// Sets Enabled on every layout, input, switch, image, spinner and button.
		/// EnableDisableLayoutFields calls it to lock an archived container.
		/// </summary>
		private void FieldEnableDisable(bool enabled)
		{
			this.containerNameLayout.Enabled = enabled;
			this.containerName.Enabled = enabled;
			this.productNameLayout.Enabled = enabled;
			this.productName.Enabled = enabled;
			this.locationNameLayout.Enabled = enabled;
			this.locationName.Enabled = enabled;
			this.containerCountLayout.Enabled = enabled;
			this.containerCount.Enabled = enabled;
			this.containerTypeLayout.Enabled = enabled;
			this.containerType.Enabled = enabled;
			this.containerSizeLayout.Enabled = enabled;
			this.containerSize.Enabled = enabled;
			this.containerUomLayout.Enabled = enabled;
			this.containerUom.Enabled = enabled;
			this.startDateLayout.Enabled = enabled;
			this.startDate.Enabled = enabled;
			this.endDateLayout.Enabled = enabled;
			this.endDate.Enabled = enabled;
			this.expDateLayout.Enabled = enabled;
			this.expDate.Enabled = enabled;
			this.barcode.Enabled = enabled;
			this.fName.Enabled = enabled;
			this.lName.Enabled = enabled;
			this.customFieldOneLayout.Enabled = enabled;
			this.customFieldOne.Enabled = enabled;
			this.customFieldTwoLayout.Enabled = enabled;
			this.customFieldTwo.Enabled = enabled;
			this.pressureField.Enabled = enabled;
			this.temperatureField.Enabled = enabled;
			this.physicalStatesField.Enabled = enabled;
			this.specificGravityField.Enabled = enabled;
			this.vaporDensityField.Enabled = enabled;
			this.tradeSecretSwitch.Enabled = enabled;
			this.locConfidentialSwitch.Enabled = enabled;
			this.excludeRegSwitch.Enabled = enabled;
			this.AddPhotoBtn.Enabled = enabled;
			this.AddPhotoLayoutView.Enabled = enabled;
			this.containerImage.Enabled = enabled;
			this.containerImageLayout.Enabled = enabled;
			this.unitofMeasureSpinner.Enabled = enabled;
			this.typeSpinner.Enabled = enabled;
			this.statusSpinner.Enabled = enabled;
			this.pressureSpinner.Enabled = enabled;
			this.temperatureSpinner.Enabled = enabled;
			this.InventoryDataRecordRecyclerView.Enabled = enabled;
			this.InventoryDataAddBtn.Enabled = enabled;
		}

		/// <summary>
		/// The selected view's Tag is cast to int and used as the status code, while the display
		/// text comes from ContainerStatuses at the same position, because the status spinner has
		/// no placeholder.
		/// </summary>
		private void ContainerStatus_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			previousSelected = currentlySelected;
			currentlySelected = (int) statusSpinner.SelectedView.Tag;

			containerStatus.Text = App.BarcodeManager.ContainerStatuses.ElementAtOrDefault(e.Position).name;
			// New inventory records can be added only while the selected status is Active.
			InventoryDataAddBtn.Visibility = currentlySelected == StatusActive
				? ViewStates.Visible
				: ViewStates.Gone;

			// Status transitions change records and the end date only in the edit host.
			if (IsEdit())
			{
				// Moving to Archived or Disposed shows the end date. A closing record is appended
				// only when coming from Active or None, so Archived to Disposed adds no second
				// one. Because previousSelected starts at None, the first selection event for an
				// archived or disposed container also appends the record.
				if (currentlySelected == StatusArchived || currentlySelected == StatusDisposed)
				{
					endDate.Visibility = ViewStates.Visible;
					endDateLayout.Visibility = ViewStates.Visible;
					if (previousSelected == StatusActive || previousSelected == StatusNone)
					{
						AddInactiveInventoryData();
					}

					// Shows the container's stored end date if it has one, otherwise today.
					endDate.Text = Container.end_date?.ToShortDateString() ?? DateTime.Today.ToShortDateString();
				}
				else if (this.currentlySelected == StatusActive)
				{
					// Returning to Active from Archived or Disposed removes the last record, the
					// one appended on the way out. It hides the end date and overwrites
					// Container.end_date with today.
					if (previousSelected == StatusArchived || previousSelected == StatusDisposed)
					{
						RemoveInactiveInventoryData();
					}

					endDate.Visibility = ViewStates.Gone;
					endDateLayout.Visibility = ViewStates.Gone;
					endDate.Text = DateTime.Today.ToShortDateString();
					if (this.Container != null)
					{
						this.Container.end_date = DateTime.Today;
					}
				}
			}

			ToggleOptionsMenu();
		}

		/// <summary>
		/// Drops the final record unconditionally and expects the list to hold at least one.
		/// </summary>
		private void RemoveInactiveInventoryData()
		{
			this.InventoryDataRecords.RemoveAt(this.InventoryDataRecords.Count - 1);
			this.InventoryDataAdapter.NotifyDataSetChanged();
		}

		/// <summary>
		/// The closing record has zero amount and zero non-custom weight, dated at the container's
		/// end date or today. It does not set InventoryDataChanged.
		/// </summary>
		private void AddInactiveInventoryData()
		{
			InventoryDataRecords.Add(new InventoryDataRecord()
			{
				amount_remaining = decimal.Zero,
				usage_date = this.Container.end_date ?? DateTime.Today,
				is_weight_custom = false,
				weight_in_pounds = 0,
			});
			this.InventoryDataAdapter.NotifyDataSetChanged();
		}

		/// <summary>
		/// Only the create host is notified here, through ToggleCreateButtonItem.
		/// </summary>
		private void SetCreateMenuItemText()
		{
			if (MyContext is ModifyContainerActivity)
			{
				(MyContext as ModifyContainerActivity).ToggleCreateButtonItem();
			}
		}

		/// <summary>
		/// Only the edit host is notified here. Almost every user change calls this so that host
		/// can update its menu.
		/// </summary>
		private void ToggleOptionsMenu()
		{
			if (this.MyContext is EditViewContainerActivity)
			{
				(MyContext as EditViewContainerActivity).ToggleOptionsMenuItem();
			}
		}

		/// <summary>
		/// Changing the unit changes the weight conversion, so the weight of every non-custom
		/// record is recomputed before the hosts are notified.
		/// </summary>
		private void ContainerUom_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			this.containerUom.Text = App.BarcodeManager.ContainerUoms.ElementAtOrDefault(e.Position).name;
			this.UnitOfMeasureCoachTextView.Visibility = e.Position == 0 ? ViewStates.Visible : ViewStates.Gone;
			this.UpdateWeightInPoundsCalculations();
			this.SetCreateMenuItemText();
			this.ToggleOptionsMenu();
		}

		/// <summary>
		/// Must be called before any other member that uses a widget. It looks up views, builds the
		/// adapter over the shared record list and wires its click events. It then attaches
		/// pickers, date, text and focus handlers, binds the spinners only when online, and applies
		/// input length limits.
		/// </summary>
		public void GetViewElement()
		{
			var isCreateNew = IsCreateNew();
			containerNameLayout = MyContext.FindViewById<TextInputLayout>(Resource.Id.container_name_layout);
			containerName = this.MyContext.FindViewById<EditText>(Resource.Id.containerName);
			productNameLayout = this.MyContext.FindViewById<TextInputLayout>(Resource.Id.product_name_layout);
			productName = this.MyContext.FindViewById<EditText>(Resource.Id.productName);
			locationNameLayout = this.MyContext.FindViewById<TextInputLayout>(Resource.Id.location_name_layout);
			locationName = this.MyContext.FindViewById<EditText>(Resource.Id.locationName);
			containerCountLayout = this.MyContext.FindViewById<TextInputLayout>(Resource.Id.containerCountLayout);
			containerCount = this.MyContext.FindViewById<EditText>(Resource.Id.containerCount);
			containerTypeLayout = this.MyContext.FindViewById<TextInputLayout>(Resource.Id.containerTypeLayout);
			containerType = this.MyContext.FindViewById<EditText>(Resource.Id.containerType);
			containerSizeLayout = this.MyContext.FindViewById<TextInputLayout>(Resource.Id.containerSizeLayout);
			containerSize = this.MyContext.FindViewById<EditText>(Resource.Id.containerSize);
			containerUomLayout = this.MyContext.FindViewById<TextInputLayout>(Resource.Id.containerUomLayout);
			containerUom = this.MyContext.FindViewById<EditText>(Resource.Id.containerUom);
			containerStatusLayout = this.MyContext.FindViewById<TextInputLayout>(Resource.Id.containerStatusLayout);
			containerStatus = this.MyContext.FindViewById<EditText>(Resource.Id.containerStatus);
			startDateLayout = this.MyContext.FindViewById<TextInputLayout>(Resource.Id.startDateLayout);
			startDate = this.MyContext.FindViewById<EditText>(Resource.Id.startDate);
			endDateLayout = this.MyContext.FindViewById<TextInputLayout>(Resource.Id.endDateLayout);
			endDate = this.MyContext.FindViewById<EditText>(Resource.Id.endDate);
			expDateLayout = this.MyContext.FindViewById<TextInputLayout>(Resource.Id.expDateLayout);
			expDate = this.MyContext.FindViewById<EditText>(Resource.Id.expDate);
			barcode = this.MyContext.FindViewById<EditText>(Resource.Id.barcode);
			fName = this.MyContext.FindViewById<EditText>(Resource.Id.firstName);
			lName = this.MyContext.FindViewById<EditText>(Resource.Id.lastName);
			customFieldOne = this.MyContext.FindViewById<EditText>(Resource.Id.customFieldOne);
			customFieldTwo = this.MyContext.FindViewById<EditText>(Resource.Id.customFieldTwo);
			customFieldOneLayout = MyContext.FindViewById<TextInputLayout>(Resource.Id.customFieldOneLayout);
			customFieldTwoLayout = MyContext.FindViewById<TextInputLayout>(Resource.Id.customFieldTwoLayout);
			pressureField = this.MyContext.FindViewById<EditText>(Resource.Id.pressureField);
			temperatureField = this.MyContext.FindViewById<EditText>(Resource.Id.temperatureField);
			tradeSecretSwitch = this.MyContext.FindViewById<SwitchCompat>(Resource.Id.tradeSecretSwitch);
			locConfidentialSwitch = this.MyContext.FindViewById<SwitchCompat>(Resource.Id.locConfidentialSwitch);
			excludeRegSwitch = this.MyContext.FindViewById<SwitchCompat>(Resource.Id.excludeRegSwitch);
			physicalStatesField = this.MyContext.FindViewById<EditText>(Resource.Id.physicalStatesField);
			specificGravityField = this.MyContext.FindViewById<EditText>(Resource.Id.specificGravityField);
			vaporDensityField = this.MyContext.FindViewById<EditText>(Resource.Id.vaporDensityField);
			AddPhotoBtn = this.MyContext.FindViewById<Button>(Resource.Id.addPhoto);
			AddPhotoLayoutView = this.MyContext.FindViewById<LinearLayout>(Resource.Id.addPhotoLayoutView);
			containerImageLayout = this.MyContext.FindViewById<LinearLayout>(Resource.Id.containerImageLayout);
			containerImage = this.MyContext.FindViewById<ImageView>(Resource.Id.containerImageView);
			typeSpinner = this.MyContext.FindViewById<Spinner>(Resource.Id.container_type_spinner);
			unitofMeasureSpinner = this.MyContext.FindViewById<Spinner>(Resource.Id.uom_spinner);
			statusSpinner = this.MyContext.FindViewById<Spinner>(Resource.Id.status_spinner);
			pressureSpinner = this.MyContext.FindViewById<Spinner>(Resource.Id.pressure_spinner);
			temperatureSpinner = this.MyContext.FindViewById<Spinner>(Resource.Id.temperature_spinner);
			ContainerSizeCoachTextView = MyContext.FindViewById<TextView>(Resource.Id.containerSizeCoachTextView);
			ContainerTypeCoachTextView = MyContext.FindViewById<TextView>(Resource.Id.containerTypeCoachTextView);
			UnitOfMeasureCoachTextView = MyContext.FindViewById<TextView>(Resource.Id.unitOfMeasureCoachTextView);
			InventoryDataRecordRecyclerView = this.MyContext.FindViewById<RecyclerView>(Resource.Id.existingRecordRecyclerView);
			InventoryDataAdapter = new InventoryDataAdapter(MyContext, InventoryDataRecords, Container);
			InventoryDataAdapter.OnItemClickEvent += OnItemClick;
			InventoryDataAdapter.OnItemDeleteClickEvent += OnItemDeleteClick;

			InventoryDataRecordRecyclerView.SetAdapter(InventoryDataAdapter);
			InventoryDataAddBtn = this.MyContext.FindViewById<Button>(Resource.Id.addRecordBtn);
			// End date starts hidden; ContainerStatus_ItemSelected shows it for Archived or
			// Disposed.
			endDateLayout.Visibility = ViewStates.Gone;
			endDate.Visibility = ViewStates.Gone;

			// Defaults to today; SetLayoutFieldsValue later overwrites it from the container.
			startDate.Text = DateTime.Now.ToShortDateString();
			InventoryDataAddBtn.Click += OnAddInventoryDataClick;

			// Tapping the product field opens ProductsActivity with the SelectProduct caller code.
			productName.Click += (object a, EventArgs b) =>
			{
				Intent intent = new Intent(MyContext, typeof(ProductsActivity));
				intent.PutExtra("ActivityCaller", (int) ProductsActivity.Caller.SelectProduct);
				this.MyContext.StartActivity(intent);
			};

			locationName.Click += (object a, EventArgs b) =>
			{
				Intent intent = new Intent(MyContext, typeof(SelectLocationsActivity));
				intent.PutExtra("ActivityCaller", (int) SelectLocationsActivity.Caller.ModifyContainer);
				// The current location comes from the host class's static SelectedLocation and is
				// sent as JSON; a null location serializes as the JSON literal null.
				Locations location = null;
				if (MyContext is ModifyContainerActivity)
				{
					location = ModifyContainerActivity.SelectedLocation;
				}
				else if (MyContext is EditViewContainerActivity)
				{
					location = EditViewContainerActivity.SelectedLocation;
				}
				intent.PutExtra("SelectedLocation", JsonConvert.SerializeObject(location));
				MyContext.StartActivity(intent);
			};

			this.tradeSecretSwitch.CheckedChange += (a, b) => { this.ToggleOptionsMenu(); };
			this.locConfidentialSwitch.CheckedChange += (a, b) => { this.ToggleOptionsMenu(); };
			this.excludeRegSwitch.CheckedChange += (a, b) => { this.ToggleOptionsMenu(); };
			this.BindDatesClickHandlers();
			this.BindTextChangeEvents();
			this.BindOnFocusChangeListener();

			// Offline, the spinners get no adapters and the text fields are not wired to open
			// them, because BindSpinnerClickEvents is skipped too.
			if (this.MyContext.CheckNetworkConnectivity())
			{
				this.BuildTypesSpinner(isCreateNew);
				this.BindUomSpinner(isCreateNew);
				this.BindStatusSpinner();
				this.BindPressureSpinner(isCreateNew);
				this.BindTemperatureSpinner(isCreateNew);
				this.BindSpinnerClickEvents();
			}

			// Length caps: 255 for name, barcode and custom fields; 12 for size and count; 100 for
			// owner first and last names.
			containerName.SetFilters(new IInputFilter[] {new InputFilterLengthFilter(255)});
			containerSize.SetFilters(new IInputFilter[] {new InputFilterLengthFilter(12)});
			containerCount.SetFilters(new IInputFilter[] {new InputFilterLengthFilter(12)});
			barcode.SetFilters(new IInputFilter[] {new InputFilterLengthFilter(255)});
			fName.SetFilters(new IInputFilter[] {new InputFilterLengthFilter(100)});
			lName.SetFilters(new IInputFilter[] {new InputFilterLengthFilter(100)});
			customFieldOne.SetFilters(new IInputFilter[] {new InputFilterLengthFilter(255)});
			customFieldTwo.SetFilters(new IInputFilter[] {new InputFilterLengthFilter(255)});
			// Only the label changes here; the Add Photo click itself is gated on
			// CanModifyContainer in BindImageClickEvent.
			if (MyContext.CurrentUser.IsViewer || !Permissions.CanModifyContainer)
			{
				AddPhotoBtn.Text = "No Photo";
			}
		}

		/// <summary>
		/// Ignored while the model's status, not the spinner's, is Archived. Otherwise it removes
		/// the row, notifies only that position and marks the data as changed.
		/// </summary>
		public void OnItemDeleteClick(object sender, int position)
		{
			if (Container.status != StatusArchived)
			{
				InventoryDataRecords.RemoveAt(position);
				InventoryDataAdapter.NotifyItemRemoved(position);
				InventoryDataChanged = true;
				ToggleOptionsMenu();
			}
		}

		/// <summary>
		/// Opens the edit dialog with the whole list, the tapped record and its position, the start
		/// date, vapor density, specific gravity, and the unit type and conversion value (0 when no
		/// unit is selected). The last argument flags whether the record is the final one.
		/// </summary>
		public void OnItemClick(object sender, int position)
		{
			if (Container.status != StatusArchived)
			{
				AndroidX.Fragment.App.FragmentTransaction transaction = ((AndroidX.Fragment.App.FragmentActivity) MyContext).SupportFragmentManager.BeginTransaction();
				InventoryDataDialog = AddEditInventoryDataDialogFragment.NewInstance(InventoryDataRecords,
					InventoryDataRecords[position], position,
					GetStartDate(), GetVaporDensity(), GetSpecificGravity(), GetUnitOfMeasure()?.type, GetUnitOfMeasure() == null ? 0 : GetUnitOfMeasure().conversion_value.GetValueOrDefault()
					, position == InventoryDataRecords.Count - 1);
				InventoryDataDialog.OnSaveClick += OnInventoryDataAddEditSaveClick;
				InventoryDataDialog.Show(transaction, "edit_inventory_data");
			}
		}

		/// <summary>
		/// Same inputs as the edit dialog but without a record or position, so the dialog is in add
		/// mode.
		/// </summary>
		public void OnAddInventoryDataClick(object sender, EventArgs e)
		{
			AndroidX.Fragment.App.FragmentTransaction transaction = ((AndroidX.Fragment.App.FragmentActivity) MyContext).SupportFragmentManager.BeginTransaction();
			InventoryDataDialog = AddEditInventoryDataDialogFragment.NewInstance(InventoryDataRecords,
				GetStartDate(), GetVaporDensity(), GetSpecificGravity(), GetUnitOfMeasure()?.type, GetUnitOfMeasure() == null ? 0 : GetUnitOfMeasure().conversion_value.GetValueOrDefault());
			InventoryDataDialog.OnSaveClick += OnInventoryDataAddEditSaveClick;
			InventoryDataDialog.Show(transaction, "add_inventory_data");
		}

		/// <summary>
		/// An edit replaces the record at the reported position; an add appends and refreshes the
		/// whole list. Both mark the data as changed.
		/// </summary>
		private void OnInventoryDataAddEditSaveClick(object sender, AddEditInventoryDataDialogFragment.InventoryDataAddEditCompleteArgs e)
		{
			if (e.IsEdit)
			{
				InventoryDataRecords[e.Position] = e.InventoryDataRecord;
				InventoryDataAdapter.NotifyItemChanged(e.Position);
			}
			else
			{
				InventoryDataRecords.Add(e.InventoryDataRecord);
				InventoryDataAdapter.NotifyDataSetChanged();
			}

			InventoryDataChanged = true;
			ToggleOptionsMenu();
		}

		/// <summary>
		/// The read-only text fields act as triggers that open their spinners. Tapping status also
		/// switches the edit host into edit mode before the spinner opens.
		/// </summary>
		private void BindSpinnerClickEvents()
		{
			this.containerType.Click += (object a, EventArgs b) => { typeSpinner.PerformClick(); };
			this.containerUom.Click += (object a, EventArgs b) => { unitofMeasureSpinner.PerformClick(); };
			this.containerStatus.Click += (object a, EventArgs b) =>
			{
				if (this.MyContext is EditViewContainerActivity)
				{
					((EditViewContainerActivity) this.MyContext).InEditMode = true;
				}

				statusSpinner.PerformClick();
			};
			this.pressureField.Click += (object a, EventArgs b) => { pressureSpinner.PerformClick(); };
			this.temperatureField.Click += (object a, EventArgs b) => { temperatureSpinner.PerformClick(); };
		}

		private void BindTextChangeEvents()
		{
			this.barcode.AfterTextChanged +=
				(object sender, AfterTextChangedEventArgs e) => { ToggleOptionsMenu(); };
			this.fName.AfterTextChanged +=
				(object sender, AfterTextChangedEventArgs e) => { ToggleOptionsMenu(); };
			this.lName.AfterTextChanged +=
				(object sender, AfterTextChangedEventArgs e) => { ToggleOptionsMenu(); };
			this.customFieldOne.AfterTextChanged +=
				(object sender, AfterTextChangedEventArgs e) => { ToggleOptionsMenu(); };
			this.customFieldTwo.AfterTextChanged +=
				(object sender, AfterTextChangedEventArgs e) => { ToggleOptionsMenu(); };
			// Non-empty size text recomputes record 0 and shows the coach hint when the value
			// parses to zero. Empty text skips the recomputation and keeps the previous amount.
			this.containerSize.AfterTextChanged += (object sender, AfterTextChangedEventArgs e) =>
			{
				if (!string.IsNullOrEmpty(containerSize.Text))
				{
					UpdateInitialInventoryData();
					ContainerSizeCoachTextView.Visibility = EditTextHelper.GetEditTextDecimal(containerSize) == decimal.Zero ?
						ViewStates.Visible : ViewStates.Gone;
				}
				ToggleOptionsMenu();
				SetCreateMenuItemText();
			};
			this.containerCount.AfterTextChanged += (object sender, AfterTextChangedEventArgs e) =>
			{
				ToggleOptionsMenu();
				UpdateInitialInventoryData();
				SetCreateMenuItemText();
			};
			// Specific gravity and vapor density both feed the weight formula, so every non-custom
			// weight is recomputed.
			this.specificGravityField.AfterTextChanged += (object sender, AfterTextChangedEventArgs e) =>
			{
				UpdateWeightInPoundsCalculations();
				ToggleOptionsMenu();
			};
			this.vaporDensityField.AfterTextChanged += (object sender, AfterTextChangedEventArgs e) =>
			{
				UpdateWeightInPoundsCalculations();
				ToggleOptionsMenu();
			};
		}

		/// <summary>
		/// Leaving a blank field fills it with "1" for count or "0" for size. That text change
		/// fires AfterTextChanged, which recomputes record 0.
		/// </summary>
		private void BindOnFocusChangeListener()
		{
			this.containerCount.FocusChange += (object sender, View.FocusChangeEventArgs e) =>
			{
				if (!e.HasFocus && string.IsNullOrWhiteSpace(containerCount.Text))
				{
					containerCount.Text = "1";
				}
			};

			this.containerSize.FocusChange += (object sender, View.FocusChangeEventArgs e) =>
			{
				if (!e.HasFocus && string.IsNullOrWhiteSpace(containerSize.Text))
				{
					containerSize.Text = "0";
				}
			};
		}

		/// <summary>
		/// Android date pickers use zero-based months, hence Month - 1. Min and max bounds are
		/// given as milliseconds since the Unix epoch in UTC.
		/// </summary>
		private void BindDatesClickHandlers()
		{
			this.startDate.Click += (object a, EventArgs b) =>
			{
				var startDateDialog = new DatePickerDialog(MyContext, StartDateSet, DateTime.Today.Year,
					DateTime.Today.Month - 1, DateTime.Today.Day);
				// The latest allowed start date comes from GetMaxStartDate, so record 0 cannot be
				// dated after the next record or the move date.
				startDateDialog.DatePicker.MaxDate = (long) GetMaxStartDate().ToUniversalTime().Subtract(
					new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc))
					.TotalMilliseconds;
				startDateDialog.Show();
			};

			this.expDate.Click += (object a, EventArgs b) =>
			{
				DatePickerDialog endDateDialog = new DatePickerDialog(MyContext, ExpirationDateSet, DateTime.Today.Year,
					DateTime.Today.Month - 1, DateTime.Today.Day);

				endDateDialog.Show();
			};

			this.endDate.Click += (object a, EventArgs b) =>
			{
				// In edit mode the end date is limited to the span from the day after the latest
				// non-closing record up to today; the create host gets an unbounded picker.
				if (IsEdit())
				{
					DatePickerDialog dialog = new DatePickerDialog(MyContext, EndDateSet, DateTime.Today.Year,
						DateTime.Today.Month - 1, DateTime.Today.Day);
					dialog.DatePicker.MinDate =
						(long) GetMinEndDate().ToUniversalTime().Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc))
							.TotalMilliseconds;
					dialog.DatePicker.MaxDate = (long) DateTime.Today.ToUniversalTime()
						.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
					dialog.Show();
				}
				else
				{
					DatePickerDialog endDateDialog = new DatePickerDialog(MyContext, EndDateSet,
						DateTime.Today.Year, DateTime.Today.Month - 1, DateTime.Today.Day);
					endDateDialog.Show();
				}
			};
		}

		private decimal GetVaporDensity()
		{
			return EditTextHelper.GetEditTextDecimal(vaporDensityField);
		}

		/// <summary>
		/// Casts the selected UoM view's Tag to int and asks the host's helper for that unit. It
		/// returns null when no view is selected, as when the spinner was not bound offline, or for
		/// any other host.
		/// </summary>
		private UnitofMeasure GetUnitOfMeasure()
		{
			UnitofMeasure uom = null;

			if (MyContext is ModifyContainerActivity)
			{
				var myContext = (ModifyContainerActivity)MyContext;

				if (unitofMeasureSpinner != null && unitofMeasureSpinner.SelectedView != null)
				{
					var uomIndex = (int)unitofMeasureSpinner.SelectedView.Tag;
					uom = myContext.ModifyContainerHelper.GetContainerUnitOm(uomIndex);
				}
			}
			else if (MyContext is EditViewContainerActivity)
			{
				var myContext = (EditViewContainerActivity)MyContext;

				if (unitofMeasureSpinner != null && unitofMeasureSpinner.SelectedView != null)
				{
					var uomIndex = (int)unitofMeasureSpinner.SelectedView.Tag ;
					uom = myContext.ModifyContainerHelper.GetContainerUnitOm(uomIndex);
				}
			}

			return uom;
		}

		private decimal GetSpecificGravity()
		{
			return EditTextHelper.GetEditTextDecimal(specificGravityField);
		}

		/// <summary>
		/// Returns the container's move date, or DateTime.MaxValue when there is no container or no
		/// move date.
		/// </summary>
		private DateTime GetMaxMoveDate()
		{
			if (Container != null)
			{
				if (Container.move_date != null)
				{
					return Container.move_date.Value;
				}
			}
			return DateTime.MaxValue;
		}

		/// <summary>
		/// Finds the latest usage_date among records not equal to the container's end date, which
		/// skips the closing record, and adds one day. Example: records 1 Mar and 10 Mar plus a
		/// closing 20 Mar equal to end_date give 11 Mar. An empty list gives MinValue plus one day.
		/// </summary>
		private DateTime GetMinEndDate()
		{
			DateTime min = DateTime.MinValue;
			foreach (var record in InventoryDataRecords)
			{
				if (min < record.usage_date && record.usage_date != Container.end_date)
				{
					min = record.usage_date;
				}
			}
			return min.AddDays(1);
		}

		/// <summary>
		/// With two or more records, returns the day before the second record's date, capped at the
		/// move date. Example: second record 10 Mar and move date 5 Mar give 5 Mar; with no move
		/// date the result is 9 Mar. Otherwise it returns today in edit mode and MaxValue when
		/// creating.
		/// </summary>
		private DateTime GetMaxStartDate()
		{
			if (InventoryDataRecords.Count > 1)
			{
				return InventoryDataRecords[1].usage_date.AddDays(-1) > GetMaxMoveDate()
					? GetMaxMoveDate()
					: InventoryDataRecords[1].usage_date.AddDays(-1);
			}
			if (IsEdit())
			{
				return DateTime.Today;
			}

			return DateTime.MaxValue;
		}

		/// <summary>
		/// Online, it fetches the image bytes. A non-null result is decoded and shown in place of
		/// the add-photo layout; a null result shows the add-photo layout. Offline shows a toast.
		/// Any exception ends the method without changing the layouts further.
		/// </summary>
		public async Task LoadImage()
		{
			try
			{
				//check if there's internet connection before trying to load image
				if (MyContext.CheckNetworkConnectivity())
				{
					var image = await ApplicationStart.ContainerImageHelperManager.GetImage(Container);

					if (image != null)
					{
						// decode the image into memory
						Bitmap imageBitmap = await BitmapFactory.DecodeByteArrayAsync(image, 0, image.Length);
						{
							// Drops the local reference to the byte array once it is decoded.
							image = null;
							this.AddPhotoLayoutView.Visibility = ViewStates.Gone;
							this.containerImageLayout.Visibility = ViewStates.Visible;

							// Only the bitmap assignment is posted to the UI thread; the
							// visibility changes above run on the current thread.
							MyContext.RunOnUiThread(() => {
								containerImage.SetImageBitmap(imageBitmap);
							});
						}
					}
					else
					{
						this.containerImageLayout.Visibility = ViewStates.Gone;
						this.AddPhotoLayoutView.Visibility = ViewStates.Visible;
					}
				}
				else
				{
					Toast.MakeText(MyContext, "This option is not available while you are offline.", ToastLength.Short)
						.Show();
				}
			}
			catch (WebException)
			{
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Parses with DateTime.Parse in the current culture, which matches the ToShortDateString
		/// format used to write the field. Empty text yields the current time, and text that does
		/// not parse throws FormatException.
		/// </summary>
		public DateTime GetStartDate()
		{
			return string.IsNullOrEmpty(this.startDate.Text) ? DateTime.Now : DateTime.Parse(this.startDate.Text);
		}

		/// <summary>
		/// Copies document, location and Container values into the fields, using empty text or
		/// defaults for any null source.
		/// </summary>
		public void SetLayoutFieldsValue(Document document, Locations location, bool clone)
		{
			this.productName.Text = document?.product_name ?? "";
			this.locationName.Text = location?.name ?? "";
			if (location != null)
			{
				// Ancestor paths are reformatted for the helper text, so "Site | Building" becomes
				// "Site > Building".
				locationNameLayout.HelperText = location.location_ancestors != null
					? location.location_ancestors.Replace(" | ", " > ")
					: "";
			}
			this.containerName.Text = Container?.name ?? "";
			this.containerCount.Text = Container?.count.ToString() ?? "";
			this.containerType.Text = Container?.ContainerTypeName ?? "";
			this.containerSize.Text = Container?.size.ToString() ?? "";
			this.containerUom.Text = Container?.ContainerUom ?? "";
			this.containerStatus.Text = Container?.ContainerStatus ?? "";
			// A missing container or start date defaults to today.
			this.startDate.Text = Container == null || Container.start_date == null
				? DateTime.Now.ToShortDateString()
				: Container.start_date.Value.ToShortDateString();
			this.endDate.Text = Container == null || Container.end_date == null
				? ""
				: Container.end_date.Value.ToShortDateString();
			this.expDate.Text = Container == null || Container.expiration_date == null
				? ""
				: Container.expiration_date.Value.ToShortDateString();
			this.barcode.Text = Container?.barcode ?? "";
			this.fName.Text = Container?.container_owner_first_name ?? "";
			this.lName.Text = Container?.container_owner_last_name ?? "";
			this.customFieldOne.Text = Container?.custom_field_1 ?? "";
			this.customFieldTwo.Text = Container?.custom_field_2 ?? "";
			this.pressureField.Text = Container?.ContainerPressure ?? "";
			this.temperatureField.Text = Container?.ContainerTemp ?? "";
			this.temperatureField.Text = Container?.ContainerTemp ?? "";
			this.temperatureField.Text = Container?.ContainerTemp ?? "";
			this.temperatureField.Text = Container?.ContainerTemp ?? "";
			this.temperatureField.Text = Container?.ContainerTemp ?? "";
			// The trade-secret switch reflects the document, not the container.
			this.tradeSecretSwitch.Checked = document?.trade_secret ?? false;
			this.locConfidentialSwitch.Checked = Container?.location_confidential ?? false;
			this.excludeRegSwitch.Checked = Container?.exclude_regulatory ?? false;
			this.specificGravityField.Text = Container?.ContainerSpecificGravity ?? "";
			this.vaporDensityField.Text = Container?.ContainerVaporDensity ?? "";
			// Makes record 0 reflect the loaded count, size and start date, creating the record if
			// the list is empty.
			UpdateInitialInventoryData();
		}

		/// <summary>
		/// Record 0 holds count times size, dated at the start date. Example: count 2 and size 55
		/// give 110. Its weight is recomputed unless it is marked custom, and an empty list gets a
		/// new record 0.
		/// </summary>
		private void UpdateInitialInventoryData()
		{
			decimal containerCount = EditTextHelper.GetEditTextDecimal(this.containerCount);
			decimal containerSize = EditTextHelper.GetEditTextDecimal(this.containerSize);
			DateTime startDate = GetStartDate();
			if (InventoryDataRecords.Count > 0)
			{
				InventoryDataRecords[0].amount_remaining = containerCount * containerSize;
				InventoryDataRecords[0].usage_date = startDate;
				if (!InventoryDataRecords[0].is_weight_custom)
				{
					InventoryDataRecords[0].weight_in_pounds =
						GetWeightInPoundsCalculation(InventoryDataRecords[0].amount_remaining);
				}

				InventoryDataAdapter.NotifyItemChanged(0);
			}
			else
			{
				InventoryDataRecord rec = new InventoryDataRecord()
				{
					amount_remaining = containerCount * containerSize,
					usage_date = startDate,
					is_weight_custom = false,
					weight_in_pounds = GetWeightInPoundsCalculation(containerCount * containerSize)
				};
				InventoryDataRecords.Add(rec);
				InventoryDataAdapter.NotifyDataSetChanged();
			}
		}
		/// <summary>
		/// Recomputes the weight of each record not marked custom, then refreshes the whole
		/// adapter.
		/// </summary>
		private void UpdateWeightInPoundsCalculations()
		{
			foreach (InventoryDataRecord record in InventoryDataRecords)
			{
				if (!record.is_weight_custom)
				{
					record.weight_in_pounds = GetWeightInPoundsCalculation(record.amount_remaining);
				}
			}
			InventoryDataAdapter.NotifyDataSetChanged();
		}

		/// <summary>
		/// Returns zero when no unit of measure is selected or when the helper's result is null.
		/// </summary>
		private decimal GetWeightInPoundsCalculation(decimal amountRemaing)
		{
			UnitofMeasure unitOfMeasure = GetUnitOfMeasure();
			if (unitOfMeasure != null)
			{
				decimal specificGravity = GetSpecificGravity();
				decimal vaporDensity = GetVaporDensity();
				return WeightInPoundsHelper.CalculateWeightInPounds(amountRemaing, unitOfMeasure.type,
					unitOfMeasure.conversion_value, specificGravity, vaporDensity) ?? decimal.Zero;
			}

			return 0;
		}

		/// <summary>
		/// Container name is locked in edit view. Product and location are locked in edit view or
		/// create-and-disable. Most other fields are locked for viewers, and status is editable
		/// only in edit view by a non-viewer. Purple text and removed drawables mark fields shown
		/// read-only. Requires GetViewElement and a non-null Container.
		/// </summary>
		public void EnableDisableLayoutFields(bool isEditView, bool createAndDisable)
		{
			this.containerName.Enabled = !isEditView;
			this.productName.Enabled = !isEditView && !createAndDisable;
			this.locationName.Enabled = !isEditView && !createAndDisable;
			this.containerCount.Enabled = !MyContext.CurrentUser.IsViewer;
			this.containerStatus.Enabled = isEditView && !MyContext.CurrentUser.IsViewer;
			this.physicalStatesField.Enabled = !MyContext.CurrentUser.IsViewer;
			this.startDate.Enabled = !MyContext.CurrentUser.IsViewer;
			this.endDate.Enabled = !MyContext.CurrentUser.IsViewer;
			this.expDate.Enabled = !MyContext.CurrentUser.IsViewer;
			this.barcode.Enabled = !MyContext.CurrentUser.IsViewer;
			this.fName.Enabled = !MyContext.CurrentUser.IsViewer;
			this.lName.Enabled = !MyContext.CurrentUser.IsViewer;
			this.customFieldOne.Enabled = !MyContext.CurrentUser.IsViewer;
			this.customFieldTwo.Enabled = !MyContext.CurrentUser.IsViewer;
			this.pressureField.Enabled = !MyContext.CurrentUser.IsViewer;
			this.temperatureField.Enabled = !MyContext.CurrentUser.IsViewer;
			this.temperatureField.Enabled = !MyContext.CurrentUser.IsViewer;
			this.temperatureField.Enabled = !MyContext.CurrentUser.IsViewer;
			this.temperatureField.Enabled = !MyContext.CurrentUser.IsViewer;
			this.temperatureField.Enabled = !MyContext.CurrentUser.IsViewer;
			this.tradeSecretSwitch.Enabled = !MyContext.CurrentUser.IsViewer;
			this.locConfidentialSwitch.Enabled = !MyContext.CurrentUser.IsViewer;
			this.excludeRegSwitch.Enabled = !MyContext.CurrentUser.IsViewer;
			this.specificGravityField.Enabled = !MyContext.CurrentUser.IsViewer;
			this.vaporDensityField.Enabled = !MyContext.CurrentUser.IsViewer;

			if (isEditView && createAndDisable)
			{
				productName.SetTextColor((Android.Graphics.Color) AppColor.DarkPurple);
				locationName.SetTextColor((Android.Graphics.Color) AppColor.DarkPurple);
			}

			// A locked status field loses its dropdown drawable so it reads as plain text.
			if (!this.containerStatus.Enabled)
			{
				this.containerStatus.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);
				this.containerStatus.SetTextColor((Android.Graphics.Color) AppColor.DarkPurple);
			}

			if (isEditView)
			{
				this.containerName.SetTextColor((Android.Graphics.Color) AppColor.DarkPurple);
				this.containerType.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);
				this.containerType.SetTextColor((Android.Graphics.Color) AppColor.DarkPurple);
				this.containerSize.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);
				this.containerSize.SetTextColor((Android.Graphics.Color) AppColor.DarkPurple);
				this.containerUom.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);
				this.containerUom.SetTextColor((Android.Graphics.Color) AppColor.DarkPurple);
			}

			if (MyContext.CurrentUser.IsViewer)
			{
				this.containerCount.SetTextColor((Android.Graphics.Color) AppColor.DarkPurple);
				this.physicalStatesField.SetTextColor((Android.Graphics.Color) AppColor.DarkPurple);
				this.startDate.SetTextColor((Android.Graphics.Color) AppColor.DarkPurple);
				this.endDate.SetTextColor((Android.Graphics.Color) AppColor.DarkPurple);
				this.expDate.SetTextColor((Android.Graphics.Color) AppColor.DarkPurple);
				this.barcode.SetTextColor((Android.Graphics.Color) AppColor.DarkPurple);
				this.fName.SetTextColor((Android.Graphics.Color) AppColor.DarkPurple);
				this.lName.SetTextColor((Android.Graphics.Color) AppColor.DarkPurple);
				this.customFieldOne.SetTextColor((Android.Graphics.Color) AppColor.DarkPurple);
				this.customFieldTwo.SetTextColor((Android.Graphics.Color) AppColor.DarkPurple);
				this.pressureField.SetTextColor((Android.Graphics.Color) AppColor.DarkPurple);
				this.temperatureField.SetTextColor((Android.Graphics.Color) AppColor.DarkPurple);
				this.temperatureField.SetTextColor((Android.Graphics.Color) AppColor.DarkPurple);
				this.specificGravityField.SetTextColor((Android.Graphics.Color) AppColor.DarkPurple);
				this.vaporDensityField.SetTextColor((Android.Graphics.Color) AppColor.DarkPurple);
				this.temperatureField.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);
				this.pressureField.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);
				this.startDate.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);
				this.endDate.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);
				this.expDate.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);
			}
			// Runs last so it overrides every rule above: an archived container has every field
			// disabled, and only status is re-enabled when the user may mark containers active.
			if (Container.status == StatusArchived)
			{
				FieldEnableDisable(false);
				this.containerStatus.Enabled = Permissions.CanMarkContainerActive;
			}
		}

		/// <summary>
		/// Tapping the image opens ContainerImageActivity with the container, a caller mode
		/// (add-new when creating) and the host's static SelectedImageFile, all serialized to JSON.
		/// Add Photo opens the change-photo dialog only with modify permission.
		/// </summary>
		public void BindImageClickEvent(bool createNew)
		{
			this.containerImage.Click += (object a, EventArgs b) =>
			{
				Intent intent = new Intent(this.MyContext, typeof(ContainerImageActivity));
				intent.PutExtra("SelectedContainer", JsonConvert.SerializeObject(Container));
				ContainerImageActivity.Caller caller =
					createNew ? ContainerImageActivity.Caller.AddNew : ContainerImageActivity.Caller.ViewModifyContainer;
				intent.PutExtra("LoadImageCaller", (int) caller);
				MediaFile imageFile = null;
				if (MyContext is ModifyContainerActivity)
				{
					imageFile = ModifyContainerActivity.SelectedImageFile;
				}
				else if (MyContext is EditViewContainerActivity)
				{
					imageFile = EditViewContainerActivity.SelectedImageFile;
				}
				intent.PutExtra("SelectedImageFile", JsonConvert.SerializeObject(imageFile));
				MyContext.StartActivity(intent);
			};
			this.AddPhotoBtn.Click += (object a, EventArgs b) =>
			{
				if (Permissions.CanModifyContainer)
				{
					ShowActions();
				}
			};
		}

		private void ShowActions()
		{
			ChangePhotoDialogFragment changePhotoDialog =
				ChangePhotoDialogFragment.NewInstance(MyContext, ChangePhotoDialogFragment.Caller.ModifyContainer, Container, false);
			changePhotoDialog.Show(((AndroidX.Fragment.App.FragmentActivity) MyContext).SupportFragmentManager, "1");
		}

		/// <summary>
		/// When the status spinner shows Archived, the last record's date follows the picked end
		/// date. The index must be above 0, so record 0, the initial amount, is never moved; a
		/// Disposed status leaves the records untouched.
		/// </summary>
		private void EndDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
		{
			this.endDate.Text = e.Date.ToShortDateString();
			this.ToggleOptionsMenu();
			if ((int)statusSpinner.SelectedView.Tag == StatusArchived)
			{
				int index = InventoryDataRecords.Count - 1;
				if (index > 0)
				{
					InventoryDataRecords[index].usage_date = e.Date;
					InventoryDataAdapter.NotifyItemChanged(index);
				}
			}
		}

		private void ExpirationDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
		{
			this.expDate.Text = e.Date.ToShortDateString();
			this.ToggleOptionsMenu();
		}

		/// <summary>
		/// The start date is also record 0's usage date, so record 0 is recomputed before the hosts
		/// are notified.
		/// </summary>
		private void StartDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
		{
			this.startDate.Text = e.Date.ToShortDateString();
			UpdateInitialInventoryData();
			this.SetCreateMenuItemText();
			this.ToggleOptionsMenu();
		}
	}
}
