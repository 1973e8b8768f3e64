using System;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>
    /// Codes of zlkCULV_InspectionRating, as the CULV_Inspection columns hold them (tinyint).
    /// </summary>
    public enum InspectionRating : byte
    {
    }

    /// <summary>
    /// One inspection of a culvert (CULV_Inspection): the vicinity and appurtenant structures (vas*)
    /// and culvert barrel (cb*) ratings by material.
    /// </summary>
    public class Inspection : CulvertModelBase
    {
        /// <summary>
        /// Field order matches the long constructor's parameter order, which keeps the positional
        /// assignments below easy to check.
        /// </summary>
        private int _ID;
        /// <summary>
        /// The culvert this inspection belongs to; GetInspections lists inspections by this ID.
        /// </summary>
        private int _CulvertID;
        private DateTime _InspectionDate;
        private string _Inspector;
        private string _Memo;
        /// <summary>
        /// Group rating for vicinity and appurtenant structures; the vas* fields after it are its
        /// sub-items, grouped as roadway, channel scour and end treatments.
        /// </summary>
        private InspectionRating _VicinityAndAppurtenantStructures;
        private InspectionRating _vasRoadway;
        private InspectionRating _vasRoadwayPavement;
        private InspectionRating _vasRoadwayShoulders;
        private InspectionRating _vasRoadwayGuardrail;
        private InspectionRating _vasRoadwaySlopeStability;
        private InspectionRating _vasRoadwayEmbankmentErosion;
        private InspectionRating _vasChannelScour;
        private InspectionRating _vasChannelScourChannelAlignment;
        private InspectionRating _vasChannelScourBankErosion;
        private InspectionRating _vasChannelScourExistingProtection;
        private InspectionRating _vasChannelScourBlockage;
        private InspectionRating _vasEndTreatments;
        private InspectionRating _vasEndTreatmentsConcreteDamage;
        private InspectionRating _vasEndTreatmentsConcreteCracking;
        private InspectionRating _vasEndTreatmentsMetalCorrosion;
        private InspectionRating _vasEndTreatmentsMetalDeformation;
        private InspectionRating _vasEndTreatmentsScour;
        private InspectionRating _vasEndTreatmentsSettlement;
        /// <summary>
        /// Group rating for the culvert barrel; the cb* sub-items follow by material: concrete,
        /// metal, plastic, masonry, timber. It also backs CulvertBarrelIR.
        /// </summary>
        private InspectionRating _CulvertBarrel;
        private InspectionRating _cbConcreteSlabbing;
        private InspectionRating _cbConcreteCracking;
        private InspectionRating _cbConcreteDeterioration;
        private InspectionRating _cbConcreteJointSeparation;
        private InspectionRating _cbConcreteJointCracking;
        private InspectionRating _cbConcreteBarrelAlignment;
        private InspectionRating _cbConcreteInfiltrationExfiltration;
        private InspectionRating _cbMetalShape;
        private InspectionRating _cbMetalSurfaceDamage;
        private InspectionRating _cbMetalAbrasion;
        private InspectionRating _cbMetalCorrosion;
        private InspectionRating _cbMetalJointSeparation;
        private InspectionRating _cbMetalSeamAlignment;
        private InspectionRating _cbMetalSeamBoltsFasteners;
        private InspectionRating _cbMetalSeamBoltHoles;
        private InspectionRating _cbMetalBarrelAlignment;
        private InspectionRating _cbMetalInfiltrationExfiltration;
        private InspectionRating _cbPlasticShape;
        private InspectionRating _cbPlasticSurfaceDamage;
        private InspectionRating _cbPlasticBucklingSplitsCracking;
        private InspectionRating _cbPlasticJointSeparation;
        private InspectionRating _cbPlasticBarrelAlignment;
        private InspectionRating _cbPlasticInfiltrationExfiltration;
        private InspectionRating _cbMasonryUnitsMovement;
        private InspectionRating _cbMasonryMortar;
        private InspectionRating _cbMasonryEfflorescence;
        private InspectionRating _cbTimberDistortion;
        private InspectionRating _cbTimberAbrasionImpactDamage;
        private InspectionRating _cbTimberStructuralCracks;
        private InspectionRating _cbTimberChecksShakes;
        private InspectionRating _cbTimberDelamination;
        private InspectionRating _cbTimberDecay;
        private InspectionRating _cbTimberConnectionsMissingMembers;
        /// <summary>
        /// Not a rating; set from the constructor's last argument or through the IsNew property.
        /// </summary>
        private bool _IsNew;

        /// <summary>
        /// Leaves every rating at default(InspectionRating), which is 0, the IDs at 0, the strings
        /// null and IsNew false, so an inspection built this way is not marked new unless IsNew is
        /// set.
        /// </summary>
        public Inspection()
        {
        }

        /// <summary>
        /// Takes 59 positional arguments: id, culvertID, date, inspector, memo, the 53 ratings in
        /// field order, then isNew. Since the 53 ratings share one type, swapping two still
        /// compiles and silently mislabels them.
        /// </summary>
        public Inspection(
            int id, int culvertID, DateTime insDate, string inspector, string memo, InspectionRating vas, InspectionRating vasRoadway,
            InspectionRating vasRoadwayPavement, InspectionRating vasRoadwayShoulders, InspectionRating vasRoadwayGuardrail,
            InspectionRating vasRoadwaySlopeStability, InspectionRating vasRoadwayEmbankmentErosion, InspectionRating vasChannelScour,
            InspectionRating vasChannelScourChannelAlignment, InspectionRating vasChannelScourBankErosion,
            InspectionRating vasChannelScourExistingProtection, InspectionRating vasChannelScourBlockage,
            InspectionRating vasEndTreatments, InspectionRating vasEndTreatmentsConcreteDamage,
            InspectionRating vasEndTreatmentsConcreteCracking, InspectionRating vasEndTreatmentsMetalCorrosion,
            InspectionRating vasEndTreatmentsMetalDeformation, InspectionRating vasEndTreatmentsScour,
            InspectionRating vasEndTreatmentsSettlement, InspectionRating culvertBarrel, InspectionRating cbConcreteSlabbing,
            InspectionRating cbConcreteCracking, InspectionRating cbConcreteDeterioration, InspectionRating cbConcreteJointSeparation,
            InspectionRating cbConcreteJointCracking, InspectionRating cbConcreteBarrelAlignment,
            InspectionRating cbConcreteInfiltrationExfiltration, InspectionRating cbMetalShape, InspectionRating cbMetalSurfaceDamage,
            InspectionRating cbMetalAbrasion, InspectionRating cbMetalCorrosion, InspectionRating cbMetalJointSeparation,
            InspectionRating cbMetalSeamAlignment, InspectionRating cbMetalSeamBoltsFasteners, InspectionRating cbMetalSeamBoltHoles,
            InspectionRating cbMetalBarrelAlignment, InspectionRating cbMetalInfiltrationExfiltration, InspectionRating cbPlasticShape,
            InspectionRating cbPlasticSurfaceDamage, InspectionRating cbPlasticBucklingSplitsCracking,
            InspectionRating cbPlasticJointSeparation, InspectionRating cbPlasticBarrelAlignment,
            InspectionRating cbPlasticInfiltrationExfiltration, InspectionRating cbMasonryUnitsMovement, InspectionRating cbMasonryMortar,
            InspectionRating cbMasonryEfflorescence, InspectionRating cbTimberDistortion, InspectionRating cbTimberAbrasionImpactDamage,
            InspectionRating cbTimberStructuralCracks, InspectionRating cbTimberChecksShakes, InspectionRating cbTimberDelamination,
            InspectionRating cbTimberDecay, InspectionRating cbTimberConnectionsMissingMembers, bool isNew)
        {
            // Fields are assigned directly, bypassing SetField, so whatever SetField does on a
            // property change does not happen while constructing.
            _ID = id;
            _CulvertID = culvertID;
            _InspectionDate = insDate;
            _Inspector = inspector;
            _Memo = memo;
            // The parameter named vas fills the vicinity and appurtenant structures group rating.
            _VicinityAndAppurtenantStructures = vas;
            _vasRoadway = vasRoadway;
            _vasRoadwayPavement = vasRoadwayPavement;
            _vasRoadwayShoulders = vasRoadwayShoulders;
            _vasRoadwayGuardrail = vasRoadwayGuardrail;
            _vasRoadwaySlopeStability = vasRoadwaySlopeStability;
            _vasRoadwayEmbankmentErosion = vasRoadwayEmbankmentErosion;
            _vasChannelScour = vasChannelScour;
            _vasChannelScourChannelAlignment = vasChannelScourChannelAlignment;
            _vasChannelScourBankErosion = vasChannelScourBankErosion;
            _vasChannelScourExistingProtection = vasChannelScourExistingProtection;
            _vasChannelScourBlockage = vasChannelScourBlockage;
            _vasEndTreatments = vasEndTreatments;
            _vasEndTreatmentsConcreteDamage = vasEndTreatmentsConcreteDamage;
            _vasEndTreatmentsConcreteCracking = vasEndTreatmentsConcreteCracking;
            _vasEndTreatmentsMetalCorrosion = vasEndTreatmentsMetalCorrosion;
            _vasEndTreatmentsMetalDeformation = vasEndTreatmentsMetalDeformation;
            _vasEndTreatmentsScour = vasEndTreatmentsScour;
            _vasEndTreatmentsSettlement = vasEndTreatmentsSettlement;
            // culvertBarrel fills the group field that both CulvertBarrel and CulvertBarrelIR
            // read.
            _CulvertBarrel = culvertBarrel;
            _cbConcreteSlabbing = cbConcreteSlabbing;
            _cbConcreteCracking = cbConcreteCracking;
            _cbConcreteDeterioration = cbConcreteDeterioration;
            _cbConcreteJointSeparation = cbConcreteJointSeparation;
            _cbConcreteJointCracking = cbConcreteJointCracking;
            _cbConcreteBarrelAlignment = cbConcreteBarrelAlignment;
            _cbConcreteInfiltrationExfiltration = cbConcreteInfiltrationExfiltration;
            _cbMetalShape = cbMetalShape;
            _cbMetalSurfaceDamage = cbMetalSurfaceDamage;
            _cbMetalAbrasion = cbMetalAbrasion;
            _cbMetalCorrosion = cbMetalCorrosion;
            _cbMetalJointSeparation = cbMetalJointSeparation;
            _cbMetalSeamAlignment = cbMetalSeamAlignment;
            _cbMetalSeamBoltsFasteners = cbMetalSeamBoltsFasteners;
            _cbMetalSeamBoltHoles = cbMetalSeamBoltHoles;
            _cbMetalBarrelAlignment = cbMetalBarrelAlignment;
            _cbMetalInfiltrationExfiltration = cbMetalInfiltrationExfiltration;
            _cbPlasticShape = cbPlasticShape;
            _cbPlasticSurfaceDamage = cbPlasticSurfaceDamage;
            _cbPlasticBucklingSplitsCracking = cbPlasticBucklingSplitsCracking;
            _cbPlasticJointSeparation = cbPlasticJointSeparation;
            _cbPlasticBarrelAlignment = cbPlasticBarrelAlignment;
            _cbPlasticInfiltrationExfiltration = cbPlasticInfiltrationExfiltration;
            _cbMasonryUnitsMovement = cbMasonryUnitsMovement;
            _cbMasonryMortar = cbMasonryMortar;
            _cbMasonryEfflorescence = cbMasonryEfflorescence;
            _cbTimberDistortion = cbTimberDistortion;
            _cbTimberAbrasionImpactDamage = cbTimberAbrasionImpactDamage;
            _cbTimberStructuralCracks = cbTimberStructuralCracks;
            _cbTimberChecksShakes = cbTimberChecksShakes;
            _cbTimberDelamination = cbTimberDelamination;
            _cbTimberDecay = cbTimberDecay;
            _cbTimberConnectionsMissingMembers = cbTimberConnectionsMissingMembers;
            _IsNew = isNew;
        }

        /// <summary>
        /// GetInspection takes culvertID first, then the inspection ID.
        /// </summary>
        public int ID { get { return _ID; } set { SetField(ref _ID, value, nameof(ID)); } }
        public int CulvertID { get { return _CulvertID; } set { SetField(ref _CulvertID, value, nameof(CulvertID)); } }
        /// <summary>
        /// IInspectionDAL.CheckDuplicateInspectionDate takes the whole inspection; this setter
        /// makes no such check.
        /// </summary>
        public DateTime InspectionDate { get { return _InspectionDate; } set { SetField(ref _InspectionDate, value, nameof(InspectionDate)); } }
        /// <summary>
        /// Inspector and Memo are null, not empty, until set.
        /// </summary>
        public string Inspector { get { return _Inspector; } set { SetField(ref _Inspector, value, nameof(Inspector)); } }
        public string Memo { get { return _Memo; } set { SetField(ref _Memo, value, nameof(Memo)); } }
        /// <summary>
        /// Group ratings use PascalCase, while sub-item ratings keep the lowercase vas/cb prefix.
        /// nameof hands SetField these exact names, so renaming one changes the name it reports.
        /// </summary>
        public InspectionRating VicinityAndAppurtenantStructures { get { return _VicinityAndAppurtenantStructures; } set { SetField(ref _VicinityAndAppurtenantStructures, value, nameof(VicinityAndAppurtenantStructures)); } }
        public InspectionRating vasRoadway { get { return _vasRoadway; } set { SetField(ref _vasRoadway, value, nameof(vasRoadway)); } }
        public InspectionRating vasRoadwayPavement { get { return _vasRoadwayPavement; } set { SetField(ref _vasRoadwayPavement, value, nameof(vasRoadwayPavement)); } }
        public InspectionRating vasRoadwayShoulders { get { return _vasRoadwayShoulders; } set { SetField(ref _vasRoadwayShoulders, value, nameof(vasRoadwayShoulders)); } }
        public InspectionRating vasRoadwayGuardrail { get { return _vasRoadwayGuardrail; } set { SetField(ref _vasRoadwayGuardrail, value, nameof(vasRoadwayGuardrail)); } }
        public InspectionRating vasRoadwaySlopeStability { get { return _vasRoadwaySlopeStability; } set { SetField(ref _vasRoadwaySlopeStability, value, nameof(vasRoadwaySlopeStability)); } }
        public InspectionRating vasRoadwayEmbankmentErosion { get { return _vasRoadwayEmbankmentErosion; } set { SetField(ref _vasRoadwayEmbankmentErosion, value, nameof(vasRoadwayEmbankmentErosion)); } }
        public InspectionRating vasChannelScour { get { return _vasChannelScour; } set { SetField(ref _vasChannelScour, value, nameof(vasChannelScour)); } }
        public InspectionRating vasChannelScourChannelAlignment { get { return _vasChannelScourChannelAlignment; } set { SetField(ref _vasChannelScourChannelAlignment, value, nameof(vasChannelScourChannelAlignment)); } }
        public InspectionRating vasChannelScourBankErosion { get { return _vasChannelScourBankErosion; } set { SetField(ref _vasChannelScourBankErosion, value, nameof(vasChannelScourBankErosion)); } }
        public InspectionRating vasChannelScourExistingProtection { get { return _vasChannelScourExistingProtection; } set { SetField(ref _vasChannelScourExistingProtection, value, nameof(vasChannelScourExistingProtection)); } }
        public InspectionRating vasChannelScourBlockage { get { return _vasChannelScourBlockage; } set { SetField(ref _vasChannelScourBlockage, value, nameof(vasChannelScourBlockage)); } }
        public InspectionRating vasEndTreatments { get { return _vasEndTreatments; } set { SetField(ref _vasEndTreatments, value, nameof(vasEndTreatments)); } }
        public InspectionRating vasEndTreatmentsConcreteDamage { get { return _vasEndTreatmentsConcreteDamage; } set { SetField(ref _vasEndTreatmentsConcreteDamage, value, nameof(vasEndTreatmentsConcreteDamage)); } }
        public InspectionRating vasEndTreatmentsConcreteCracking { get { return _vasEndTreatmentsConcreteCracking; } set { SetField(ref _vasEndTreatmentsConcreteCracking, value, nameof(vasEndTreatmentsConcreteCracking)); } }
        public InspectionRating vasEndTreatmentsMetalCorrosion { get { return _vasEndTreatmentsMetalCorrosion; } set { SetField(ref _vasEndTreatmentsMetalCorrosion, value, nameof(vasEndTreatmentsMetalCorrosion)); } }
        public InspectionRating vasEndTreatmentsMetalDeformation { get { return _vasEndTreatmentsMetalDeformation; } set { SetField(ref _vasEndTreatmentsMetalDeformation, value, nameof(vasEndTreatmentsMetalDeformation)); } }
        public InspectionRating vasEndTreatmentsScour { get { return _vasEndTreatmentsScour; } set { SetField(ref _vasEndTreatmentsScour, value, nameof(vasEndTreatmentsScour)); } }
        public InspectionRating vasEndTreatmentsSettlement { get { return _vasEndTreatmentsSettlement; } set { SetField(ref _vasEndTreatmentsSettlement, value, nameof(vasEndTreatmentsSettlement)); } }
        /// <summary>
        /// SetField is given only the name CulvertBarrel, never CulvertBarrelIR, although both read
        /// the same field.
        /// </summary>
        public InspectionRating CulvertBarrel { get { return _CulvertBarrel; } set { SetField(ref _CulvertBarrel, value, nameof(CulvertBarrel)); } }
        /// <summary>The culvert barrel rating as the inspection list shows it (a button row opening the inspection).</summary>
        public InspectionRating CulvertBarrelIR { get { return _CulvertBarrel; } }
        /// <summary>The vicinity and appurtenant structures rating as the inspection list shows it.</summary>
        public InspectionRating VicinityAndAppurtenantStructuresIR { get { return _VicinityAndAppurtenantStructures; } }
        /// <summary>
        /// IInspectionDAL.GetCulvertMaterialType returns a culvert's MaterialType; this class holds
        /// the items of every material whatever the culvert is made of.
        /// </summary>
        public InspectionRating cbConcreteSlabbing { get { return _cbConcreteSlabbing; } set { SetField(ref _cbConcreteSlabbing, value, nameof(cbConcreteSlabbing)); } }
        public InspectionRating cbConcreteCracking { get { return _cbConcreteCracking; } set { SetField(ref _cbConcreteCracking, value, nameof(cbConcreteCracking)); } }
        public InspectionRating cbConcreteDeterioration { get { return _cbConcreteDeterioration; } set { SetField(ref _cbConcreteDeterioration, value, nameof(cbConcreteDeterioration)); } }
        public InspectionRating cbConcreteJointSeparation { get { return _cbConcreteJointSeparation; } set { SetField(ref _cbConcreteJointSeparation, value, nameof(cbConcreteJointSeparation)); } }
        public InspectionRating cbConcreteJointCracking { get { return _cbConcreteJointCracking; } set { SetField(ref _cbConcreteJointCracking, value, nameof(cbConcreteJointCracking)); } }
        public InspectionRating cbConcreteBarrelAlignment { get { return _cbConcreteBarrelAlignment; } set { SetField(ref _cbConcreteBarrelAlignment, value, nameof(cbConcreteBarrelAlignment)); } }
        public InspectionRating cbConcreteInfiltrationExfiltration { get { return _cbConcreteInfiltrationExfiltration; } set { SetField(ref _cbConcreteInfiltrationExfiltration, value, nameof(cbConcreteInfiltrationExfiltration)); } }
        /// <summary>
        /// Metal has ten items, the most of any material; plastic has six, masonry three, and
        /// concrete and timber seven each.
        /// </summary>
        public InspectionRating cbMetalShape { get { return _cbMetalShape; } set { SetField(ref _cbMetalShape, value, nameof(cbMetalShape)); } }
        public InspectionRating cbMetalSurfaceDamage { get { return _cbMetalSurfaceDamage; } set { SetField(ref _cbMetalSurfaceDamage, value, nameof(cbMetalSurfaceDamage)); } }
        public InspectionRating cbMetalAbrasion { get { return _cbMetalAbrasion; } set { SetField(ref _cbMetalAbrasion, value, nameof(cbMetalAbrasion)); } }
        public InspectionRating cbMetalCorrosion { get { return _cbMetalCorrosion; } set { SetField(ref _cbMetalCorrosion, value, nameof(cbMetalCorrosion)); } }
        public InspectionRating cbMetalJointSeparation { get { return _cbMetalJointSeparation; } set { SetField(ref _cbMetalJointSeparation, value, nameof(cbMetalJointSeparation)); } }
        public InspectionRating cbMetalSeamAlignment { get { return _cbMetalSeamAlignment; } set { SetField(ref _cbMetalSeamAlignment, value, nameof(cbMetalSeamAlignment)); } }
        public InspectionRating cbMetalSeamBoltsFasteners { get { return _cbMetalSeamBoltsFasteners; } set { SetField(ref _cbMetalSeamBoltsFasteners, value, nameof(cbMetalSeamBoltsFasteners)); } }
        public InspectionRating cbMetalSeamBoltHoles { get { return _cbMetalSeamBoltHoles; } set { SetField(ref _cbMetalSeamBoltHoles, value, nameof(cbMetalSeamBoltHoles)); } }
        public InspectionRating cbMetalBarrelAlignment { get { return _cbMetalBarrelAlignment; } set { SetField(ref _cbMetalBarrelAlignment, value, nameof(cbMetalBarrelAlignment)); } }
        public InspectionRating cbMetalInfiltrationExfiltration { get { return _cbMetalInfiltrationExfiltration; } set { SetField(ref _cbMetalInfiltrationExfiltration, value, nameof(cbMetalInfiltrationExfiltration)); } }
        public InspectionRating cbPlasticShape { get { return _cbPlasticShape; } set { SetField(ref _cbPlasticShape, value, nameof(cbPlasticShape)); } }
        public InspectionRating cbPlasticSurfaceDamage { get { return _cbPlasticSurfaceDamage; } set { SetField(ref _cbPlasticSurfaceDamage, value, nameof(cbPlasticSurfaceDamage)); } }
        public InspectionRating cbPlasticBucklingSplitsCracking { get { return _cbPlasticBucklingSplitsCracking; } set { SetField(ref _cbPlasticBucklingSplitsCracking, value, nameof(cbPlasticBucklingSplitsCracking)); } }
        public InspectionRating cbPlasticJointSeparation { get { return _cbPlasticJointSeparation; } set { SetField(ref _cbPlasticJointSeparation, value, nameof(cbPlasticJointSeparation)); } }
        public InspectionRating cbPlasticBarrelAlignment { get { return _cbPlasticBarrelAlignment; } set { SetField(ref _cbPlasticBarrelAlignment, value, nameof(cbPlasticBarrelAlignment)); } }
        public InspectionRating cbPlasticInfiltrationExfiltration { get { return _cbPlasticInfiltrationExfiltration; } set { SetField(ref _cbPlasticInfiltrationExfiltration, value, nameof(cbPlasticInfiltrationExfiltration)); } }
        public InspectionRating cbMasonryUnitsMovement { get { return _cbMasonryUnitsMovement; } set { SetField(ref _cbMasonryUnitsMovement, value, nameof(cbMasonryUnitsMovement)); } }
        public InspectionRating cbMasonryMortar { get { return _cbMasonryMortar; } set { SetField(ref _cbMasonryMortar, value, nameof(cbMasonryMortar)); } }
        public InspectionRating cbMasonryEfflorescence { get { return _cbMasonryEfflorescence; } set { SetField(ref _cbMasonryEfflorescence, value, nameof(cbMasonryEfflorescence)); } }
        public InspectionRating cbTimberDistortion { get { return _cbTimberDistortion; } set { SetField(ref _cbTimberDistortion, value, nameof(cbTimberDistortion)); } }
        public InspectionRating cbTimberAbrasionImpactDamage { get { return _cbTimberAbrasionImpactDamage; } set { SetField(ref _cbTimberAbrasionImpactDamage, value, nameof(cbTimberAbrasionImpactDamage)); } }
        public InspectionRating cbTimberStructuralCracks { get { return _cbTimberStructuralCracks; } set { SetField(ref _cbTimberStructuralCracks, value, nameof(cbTimberStructuralCracks)); } }
        public InspectionRating cbTimberChecksShakes { get { return _cbTimberChecksShakes; } set { SetField(ref _cbTimberChecksShakes, value, nameof(cbTimberChecksShakes)); } }
        public InspectionRating cbTimberDelamination { get { return _cbTimberDelamination; } set { SetField(ref _cbTimberDelamination, value, nameof(cbTimberDelamination)); } }
        public InspectionRating cbTimberDecay { get { return _cbTimberDecay; } set { SetField(ref _cbTimberDecay, value, nameof(cbTimberDecay)); } }
        public InspectionRating cbTimberConnectionsMissingMembers { get { return _cbTimberConnectionsMissingMembers; } set { SetField(ref _cbTimberConnectionsMissingMembers, value, nameof(cbTimberConnectionsMissingMembers)); } }
        /// <summary>True for an inspection not yet saved (the IsNew column where the row holds one).</summary>
        public bool IsNew { get { return _IsNew; } set { SetField(ref _IsNew, value, nameof(IsNew)); } }

        /// <summary>Removes the inspection through the culvert data access layer.</summary>
        public void Delete()
        {
            // No IsNew check is made here, so an unsaved inspection is passed to the DAL as well.
            DAL.OMDAL.Inspection.Delete(this);
        }
    }
}
