/*
 * Groups permission checks for document indexing features. Each class wraps the permission ID list
 * passed to its constructor and maps numbered enum members to HasPermission calls. Several checks
 * also read the static UserPermissions.CurrentUser: Container and PhysicalProperties branch on its
 * role type and build Inventory or PhysicalProperties helpers from its role's permission list.
 * DocumentSummary's View properties read its DocumentHeader settings instead of any permission
 * list. An instance built from some other list can therefore mix both sources in one answer.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using EvveDor.Mobile.Models;

namespace EvveDor.Mobile.Permissions.Indexing
{
    /// <summary>
    /// Container checks. Access combines container access (4) with inventory access (269), and
    /// CanModifyContainer also requires the physical-properties access computed from the current
    /// user's role.
    /// </summary>
    public class Container : UserPermissions
    {

        public enum Containers
        {
            Access90 = 4,
            AddEditCloneDeleteMove90 = 42,
            MarkContainerActive = 716
        }
        public Container(IEnumerable<int> permissions) : base(permissions) { }

        public bool Access
        {
            get
            {
                // For Viewers, inventory access is checked against the current user's role list
                // through a new Inventory; other roles check 269 against this instance's list. A
                // non-viewer holding {4, 269} gets true, while one holding only {4} gets false.
                if (CurrentUser.UserRole.type == Role.RoleType.Viewer)
                {
                    return HasPermission((int)Containers.Access90) && 
                        new Inventory(CurrentUser.UserRole.permissions).Access;
                }
                return HasPermission((int)Containers.Access90) && HasPermission((int)Inventory.DocumentInventory.Access90);
            }
        }

        public bool CanModifyContainer
        {
            get
            {
                // Built from the current user's role permissions and settings, not from this
                // instance's list, so its Access reflects the current user's role.
                PhysicalProperties physicalProps = new PhysicalProperties(CurrentUser.UserRole.permissions, CurrentUser.UserRole.settings);
                // Because && binds tighter than ||, this reads: Viewer, or (Manager, Administrator
                // or AccountAdministrator and not Modify), or not physicalProps.Access. A Viewer
                // is always refused, those three roles also need permission 42, and every role,
                // including any other type, is refused when physicalProps.Access is false.
                if (CurrentUser.UserRole.type == Role.RoleType.Viewer
                    || ((CurrentUser.UserRole.type == Role.RoleType.Manager
                    || CurrentUser.UserRole.type == Role.RoleType.Administrator
                    || CurrentUser.UserRole.type == Role.RoleType.AccountAdministrator)
                    && !Modify || !physicalProps.Access))
                {
                    return false;
                }

                return true;
            }
        } 

        /// <summary>
        /// Checks only ID 42; unlike PhysicalProperties.Modify, permission 546 does not count here.
        /// </summary>
        public bool Modify
        {
            get
            {
                return HasPermission((int)Containers.AddEditCloneDeleteMove90);
            }
        }

        /// <summary>
        /// Checks ID 716 alone, independent of Access and Modify.
        /// </summary>
        public bool CanMarkContainerActive
        {
            get
            {
                return HasPermission((int)Containers.MarkContainerActive);
            }
        }
    }

    /// <summary>
    /// Single check for the custom module permission, ID 52.
    /// </summary>
    public class CustomModule : UserPermissions
    {
        public enum DocumentCustomModule
        {
            Access90 = 52
        }
        public CustomModule(IEnumerable<int> permissions) : base(permissions) { }

        public bool Access
        {
            get
            {
                return HasPermission((int)DocumentCustomModule.Access90);
            }
        }
    }

    /// <summary>
    /// Decides which product summary fields to show. Only DocumentSumamryAccess consults the
    /// constructor's permission list. The View properties call the static IsHeaderOptionAssigned,
    /// so they follow the current user's document header settings whatever list the instance holds.
    /// </summary>
    public class DocumentSummary : UserPermissions
    {

        /// <summary>
        /// Header option IDs matched against setting.id in CurrentUser.DocumentHeader; they are
        /// never looked up in the permission list.
        /// </summary>
        public enum ProductSummarySettings90
        {
            Synonyms = 192,
            ProductCode = 193,
            Manufacturer = 194,
            Supplier = 195,
            ProductCAS = 196,
            Custom1 = 197,
            Custom2 = 198,
            Language = 199,
            DocumentID = 200,
            UNNA = 201,
            DateVerified = 202,
            DateChanged = 203,
            Private = 205,
            RegulatoryFormats = 206,
            UPCCode = 207,
            ManufacturerGroup = 209,
            GHSClassifications = 217,
            ManufacturerContactInfo = 229,
            PPE = 213,
            TargetOrgans = 216,
            HealthHazards = 218,
            PhysicalHazards = 215,
            PrecautionaryStatement = 226,
            SafetyPhrases = 221,
            RiskPhrases = 219,
            FirstAid = 227,
            CustomModule = 224,
            NfpaHmisPrecautions = 214,
            Groups = 211,
            WhmisClassifcations = 220
        }

        public DocumentSummary(IEnumerable<int> permissions) : base(permissions) { }

        /// <summary>
        /// Uses Viewer.DocumentSummary.ProductSummary.Access90 (366) against this instance's
        /// permission list.
        /// </summary>
        public bool DocumentSumamryAccess
        {
            get
            {
                return HasPermission((int)Viewer.DocumentSummary.ProductSummary.Access90);
            }
        }

        /// <summary>
        /// Constant true; no permission or setting affects it.
        /// </summary>
        public bool ViewAddedToEBinder
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Visible to every role type except Viewer.
        /// </summary>
        public bool ViewAddedToQueue
        {
            get
            {
                return CurrentUser.UserRole.type != Role.RoleType.Viewer;
            }
        }

        public bool ViewCAS
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.ProductCAS);
            }
        }

        public bool ViewCustom1
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.Custom1);
            }
        }

        public bool ViewCustom2
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.Custom2);
            }
        }

        public bool ViewLanguage
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.Language);
            }
        }

        public bool ViewLastChanged
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.DateChanged);
            }
        }

        public bool ViewLastVerified
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.DateVerified);
            }
        }

        /// <summary>
        /// Reads the ManufacturerGroup option (209); the Manufacturer option (194) drives
        /// ViewManufacturerAlias below.
        /// </summary>
        public bool ViewManufacturer
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.ManufacturerGroup);
            }
        }

        public bool ViewManufacturerAlias
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.Manufacturer);
            }
        }

        public bool ViewManufacturerContactInfo
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.ManufacturerContactInfo);
            }
        }

        /// <summary>
        /// Needs both a non-Viewer role and option 205 assigned; a Viewer gets false even when the
        /// option is assigned.
        /// </summary>
        public bool ViewPrivate
        {
            get
            {
                return CurrentUser.UserRole.type != Role.RoleType.Viewer
                    && IsHeaderOptionAssigned(ProductSummarySettings90.Private)
                    ;
            }
        }

        public bool ViewProductCode
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.ProductCode);
            }
        }

        public bool ViewUPCCode
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.UPCCode);
            }
        }

        public bool ViewRegulatoryFormat
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.RegulatoryFormats);
            }
        }

        public bool ViewSupplier
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.Supplier);
            }
        }

        public bool ViewGHSClassifications
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.GHSClassifications);
            }
        }

        public bool ViewGroups
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.Groups);
            }
        }

        public bool ViewPPE
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.PPE);
            }
        }

        public bool ViewTargetOrgans
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.TargetOrgans);
            }
        }

        public bool ViewHealthHazards
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.HealthHazards);
            }
        }

        public bool ViewPhysicalHazards
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.PhysicalHazards);
            }
        }

        public bool ViewPrecautionaryStatement
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.PrecautionaryStatement);
            }
        }

        public bool ViewSafetyPhrases
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.SafetyPhrases);
            }
        }

        public bool ViewRiskPhrases
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.RiskPhrases);
            }
        }

        public bool ViewFirstAid
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.FirstAid);
            }
        }

        public bool ViewCustomModule
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.CustomModule);
            }
        }

        public bool ViewNfpaHmisPrecautions
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.NfpaHmisPrecautions);
            }
        }

        public bool ViewWhmisClassifcations
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.WhmisClassifcations);
            }
        }

        public bool ViewSynonyms
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.Synonyms);
            }
        }

        public bool ViewUNNA
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.UNNA);
            }
        }

        public bool ViewDocumentID
        {
            get
            {
                return IsHeaderOptionAssigned(ProductSummarySettings90.DocumentID);
            }
        }
    }

    /// <summary>
    /// First aid check, ID 223, exposed as a property.
    /// </summary>
    public class FirstAid : UserPermissions
    {
        public enum DocumentFirstAid
        {
            Access90 = 223
        }
        public FirstAid(IEnumerable<int> permissions) : base(permissions) { }

        public bool Access
        {
            get
            {
                return HasPermission((int)DocumentFirstAid.Access90);
            }
        }
    }

    /// <summary>
    /// GHS check, ID 237, exposed as a method rather than a property, unlike most classes here.
    /// </summary>
    public class Ghs : UserPermissions
    {
        public enum GHS
        {
            Access = 237
        }
        public Ghs(IEnumerable<int> permissions) : base(permissions) { }
        public bool Access()
        {
            return HasPermission((int)GHS.Access);
        }
    }

    /// <summary>
    /// Hazard ratings check, ID 247; Osha.Access checks this same ID, so the two give the same
    /// answer for the same list.
    /// </summary>
    public class HazardRatings : UserPermissions
    {
        public enum DocumentHazardRatings
        {
            Access90 = 247
        }
        public HazardRatings(IEnumerable<int> permissions) : base(permissions) { }

        public bool Access
        {
            get
            {
                return HasPermission((int)DocumentHazardRatings.Access90);
            }
        }
    }

    /// <summary>
    /// Health hazards check, ID 249.
    /// </summary>
    public class HealthHazards : UserPermissions
    {
        public enum DocumentHealthHazards
        {
            Access90 = 249
        }
        public HealthHazards(IEnumerable<int> permissions) : base(permissions) { }

        public bool Access
        {
            get
            {
                return HasPermission((int)DocumentHealthHazards.Access90);
            }
        }
    }

    /// <summary>
    /// Inventory check, ID 269. Container and PhysicalProperties use both this class and its enum
    /// value directly.
    /// </summary>
    public class Inventory : UserPermissions
    {
        public enum DocumentInventory
        {
            Access90 = 269
        }
        public Inventory(IEnumerable<int> permissions) : base(permissions) { }

        public bool Access
        {
            get
            {
                return HasPermission((int)DocumentInventory.Access90);
            }
        }
    }

    /// <summary>
    /// Manufacturer contact information check, ID 564.
    /// </summary>
    public class ManufacturerContactInformation : UserPermissions
    {
        public enum DocumentManufacturerContactInformation
        {
            Access90 = 564
        }
        public ManufacturerContactInformation(IEnumerable<int> permissions) : base(permissions) { }

        public bool Access
        {
            get
            {
                return HasPermission((int)DocumentManufacturerContactInformation.Access90);
            }
        }
    }

    /// <summary>
    /// Method-style check of ID 247 through its own nested HazardRatings enum, which inside Osha
    /// takes precedence over the HazardRatings class name.
    /// </summary>
    public class Osha : UserPermissions
    {
        public enum HazardRatings
        {
            Access = 247
        }
        public Osha(IEnumerable<int> permissions) : base(permissions) { }
        public bool Access()
        {
            return HasPermission((int)HazardRatings.Access);
        }
    }

    /// <summary>
    /// Physical hazards check, ID 343.
    /// </summary>
    public class PhysicalHazards : UserPermissions
    {
        public enum DocumentPhysicalHazards
        {
            Access90 = 343
        }
        public PhysicalHazards(IEnumerable<int> permissions) : base(permissions) { }

        public bool Access
        {
            get
            {
                return HasPermission((int)DocumentPhysicalHazards.Access90);
            }
        }
    }

    /// <summary>
    /// Physical properties checks, the only class here built with both a permission list and a
    /// settings list. Access is granted either by ID 348 or by container access, so a user with
    /// container and inventory permissions reaches physical properties without 348.
    /// </summary>
    public class PhysicalProperties : UserPermissions
    {
        public enum DocumentPhysicalProperties
        {
            Access90 = 348,
            AddAssignEditDelete = 546
        }

        public enum DocumentPhysicalState
        {
            Access = 353
        }
        public PhysicalProperties(IEnumerable<int> permissions, IEnumerable<int> settings) : base(permissions, settings) { }

        public bool Access
        {
            get
            {
                return HasPermission((int)DocumentPhysicalProperties.Access90) || ContainerAccess;
            }
        }

        public bool PhysicalStatesAccess
        {
            get
            {
                return HasPermission((int)DocumentPhysicalState.Access);
            }
        }

        public bool ContainerAccess
        {
            get
            {
                // Same rule as Container.Access: Viewers have inventory checked against the
                // current user's role list, other roles against this instance's list.
                if (CurrentUser.UserRole.type == Role.RoleType.Viewer)
                {
                    return HasPermission((int)Container.Containers.Access90) &&
                        new Inventory(CurrentUser.UserRole.permissions).Access;
                }
                return HasPermission((int)Container.Containers.Access90) && HasPermission((int)Inventory.DocumentInventory.Access90);
            }
        }

        /// <summary>
        /// True if either 546 or the container edit ID 42 is held; for example, a list holding only
        /// 42 still allows modifying physical properties.
        /// </summary>
        public bool Modify
        {
            get
            {
                return HasAtLeastOnePermission(new List<int>
                {
                    (int)DocumentPhysicalProperties.AddAssignEditDelete,
                    (int)Container.Containers.AddEditCloneDeleteMove90
                });
            }
        }
    }

    /// <summary>
    /// Personal protective equipment check, ID 354.
    /// </summary>
    public class Ppe : UserPermissions
    {
        public enum DocumentPpe
        {
            Access90 = 354
        }
        public Ppe(IEnumerable<int> permissions) : base(permissions) { }

        public bool Access
        {
            get
            {
                return HasPermission((int)DocumentPpe.Access90);
            }
        }
    }

    /// <summary>
    /// Precautionary statements check, ID 359.
    /// </summary>
    public class PrecautionaryStatements : UserPermissions
    {
        public enum DocumentPrecautionaryStatements
        {
            Access90 = 359
        }
        public PrecautionaryStatements(IEnumerable<int> permissions) : base(permissions) { }

        public bool Access
        {
            get
            {
                return HasPermission((int)DocumentPrecautionaryStatements.Access90);
            }
        }
    }

    /// <summary>
    /// Product groups check, ID 240.
    /// </summary>
    public class ProductGroups : UserPermissions
    {
        public enum DocumentProductGroups
        {
            Access90 = 240
        }
        public ProductGroups(IEnumerable<int> permissions) : base(permissions) { }

        public bool Access
        {
            get
            {
                return HasPermission((int)DocumentProductGroups.Access90);
            }
        }
    }

    /// <summary>
    /// Risk phrases check, ID 447.
    /// </summary>
    public class RiskPhrases : UserPermissions
    {
        public enum DocumentRiskPhrases
        {
            Access90 = 447
        }
        public RiskPhrases(IEnumerable<int> permissions) : base(permissions) { }

        public bool Access
        {
            get
            {
                return HasPermission((int)DocumentRiskPhrases.Access90);
            }
        }
    }

    /// <summary>
    /// Safety phrases check, ID 452, through a nested enum named DocumentHealthHazards that is
    /// separate from the HealthHazards class's enum of that name.
    /// </summary>
    public class SafetyPhrases : UserPermissions
    {
        public enum DocumentHealthHazards
        {
            Access90 = 452
        }
        public SafetyPhrases(IEnumerable<int> permissions) : base(permissions) { }

        public bool Access
        {
            get
            {
                return HasPermission((int)DocumentHealthHazards.Access90);
            }
        }
    }

    /// <summary>
    /// Target organs check, ID 462.
    /// </summary>
    public class TargetOrgans : UserPermissions
    {
        public enum DocumentTargetOrgans
        {
            Access90 = 462
        }
        public TargetOrgans(IEnumerable<int> permissions) : base(permissions) { }

        public bool Access
        {
            get
            {
                return HasPermission((int)DocumentTargetOrgans.Access90);
            }
        }
    }

    /// <summary>
    /// WHMIS check, ID 493, exposed as a method.
    /// </summary>
    public class Whmis : UserPermissions
    {
        public enum WHMIS
        {
            Access = 493
        }
        public Whmis(IEnumerable<int> permissions) : base(permissions) { }
        public bool Access()
        {
            return HasPermission((int)WHMIS.Access);
        }
    }
}
