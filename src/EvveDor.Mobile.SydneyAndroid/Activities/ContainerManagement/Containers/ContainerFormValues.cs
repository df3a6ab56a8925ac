/*
 * Copies the values of the container form onto a Container object and builds the image upload for
 * a container. CopyTo matches the text shown in the lookup fields against lookup lists held by the
 * helper and App.BarcodeManager, and stores the matching ids and names. Type, unit of measure and
 * status keep their previous values when nothing matches, but pressure and temperature become
 * null. ParseDate turns the form's date text into nullable dates and never throws.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using EvveDor.Mobile.Helpers.ContainerManagement.Containers;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.SydneyAndroid.Helpers.ContainerManagement;
using Plugin.Media.Abstractions;
using Container = EvveDor.Mobile.Models.Containers.Container;

namespace EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Containers
{
    /// <summary>
    /// Reads the fields of the add/edit container form (ModifyContainerForm) back into a container,
    /// for the screens that save it (ModifyContainerActivity, EditViewContainerActivity).
    /// </summary>
    internal static class ContainerFormValues
    {
        /// <summary>
        /// Copies the form's fields onto the container: names shown in the form become the ids of the lookups.
        /// </summary>
        internal static void CopyTo(ModifyContainerForm form, ModifyContainerHelper helper, Container container)
        {
            container.name = form.containerName.Text?.Trim();
            container.count = EditTextHelper.GetEditTextDecimal(form.containerCount);
            container.size = EditTextHelper.GetEditTextDecimal(form.containerSize);

            // Matches by exact, case-sensitive name and takes the first hit. A null list or no
            // match leaves type_id and ContainerTypeName unchanged.
            Types type = helper.ContainerTypes?.FirstOrDefault(x => x.name == form.containerType.Text);
            if (type != null)
            {
                container.type_id = type.id;
                container.ContainerTypeName = type.name;
            }

            UnitofMeasure uom = App.BarcodeManager.ContainerUoms?.FirstOrDefault(x => x.name == form.containerUom.Text);
            if (uom != null)
            {
                container.uom = uom.id;
                container.ContainerUom = uom.name;
            }

            Status status = App.BarcodeManager.ContainerStatuses?.FirstOrDefault(x => x.name == form.containerStatus.Text);
            if (status != null)
            {
                container.status = status.id;
                container.ContainerStatus = status.name;
            }

            // Unlike the lookups above, pressure and temperature are set to null when the text
            // matches nothing or the list is null.
            container.pressure = App.BarcodeManager.ContainerPressures?.FirstOrDefault(x => x.name == form.pressureField.Text)?.id;
            container.temperature = App.BarcodeManager.ContainerTemperatures?.FirstOrDefault(x => x.name == form.temperatureField.Text)?.id;

            container.start_date = ParseDate(form.startDate.Text);
            container.expiration_date = ParseDate(form.expDate.Text);
            // Uses the status as just updated above, so a container whose status is Active gets a
            // null end date even when the form shows one.
            container.end_date = container.status == (int)ContainerStatus.Active ? null : ParseDate(form.endDate.Text);

            container.barcode = form.barcode.Text?.Trim();
            container.container_owner_first_name = form.fName.Text?.Trim();
            container.container_owner_last_name = form.lName.Text?.Trim();
            container.custom_field_1 = form.customFieldOne.Text?.Trim();
            container.custom_field_2 = form.customFieldTwo.Text?.Trim();
            container.location_confidential = form.locConfidentialSwitch.Checked;
            container.exclude_regulatory = form.excludeRegSwitch.Checked;
            container.specific_gravity = form.specificGravityField.Text?.Trim();
            container.vapor_density = form.vaporDensityField.Text?.Trim();
            container.physical_states = form.physicalStatesField.Text?.Trim();
        }

        /// <summary>
        /// Returns null for null, empty or whitespace text and for text that does not parse. It
        /// parses with the current culture, so the same digit order can give a different day under
        /// a different culture.
        /// </summary>
        internal static DateTime? ParseDate(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }
            return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime date) ? date : (DateTime?)null;
        }

        /// <summary>
        /// The upload of a picture for a container (jpeg), as the photo sheet sends it.
        /// </summary>
        internal static ContainerImageParameters ImageParameters(Container container, MediaFile file)
        {
            // Reads the whole file into memory and always labels it image/jpeg. file.Path must be
            // an absolute path, because the Uri constructor throws on a relative one.
            return new ContainerImageParameters
            {
                ebinder_container_id = container.id,
                ebinder_document_id = container.document_id,
                ebinder_location_id = container.location_id,
                image_databyte = File.ReadAllBytes(file.Path),
                container_image_attachment = new ContainerImageAttachment
                {
                    file_name = Path.GetFileName(new Uri(file.Path).LocalPath),
                    mime_type = "image/jpeg"
                }
            };
        }
    }
}
