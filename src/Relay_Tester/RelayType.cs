/*
 * Defines a fixed catalogue of relay entries and the data shapes that describe them: coil layout,
 * contact roles and electrical limits. RelayType.Relays is the single shared list. Each Relay
 * carries a display name, per-coil voltages and orientations, a 16-slot array of contact roles and
 * one RelayElectricalSpecs object. The specs hold nullable numbers and Range windows, and each
 * entry fills only the limits that apply to it, so any code reading the catalogue has to expect a
 * null in any spec value. The enums and Range class at the end supply the vocabulary these records
 * use.
 */
using System;

namespace Relay_Tester
{
    /// <summary>
    /// Holds only the static catalogue and has no instance members; being internal, it is reachable
    /// only from inside this assembly.
    /// </summary>
    internal class RelayType
    {
        /// <summary>
        /// Seventeen entries, built when the type is first initialized and shared by every caller.
        /// The field is public, static and not readonly, and every element is a mutable Relay, so
        /// assigning to the field or to any entry's properties changes what all other code reads
        /// afterwards. Entries keep the array order below, so code that selects an entry by index
        /// depends on that order, and inserting an entry shifts the index of every entry after it.
        /// </summary>
        public static Relay[] Relays = new Relay[]
        {
            new Relay
            {
                // Every entry gives RelayContacts exactly 16 roles, one per contact position in
                // order. Here the group NO, NO, NC, NC repeats four times, giving 8 NO and 8 NC.
                // Line breaks inside these arrays are layout only: the double-coil entries written
                // in rows of five still list 16 positions, several with this same repeating
                // pattern. CoilVoltage and CoilOrentations hold one element per coil, one here and
                // two wherever NoOfCoils is DoubleCoil.
                Name = "QN1, 8F8B, 24VDC",
                CoilVoltage = new int[] { 24 },
                NoOfCoils = NoOfCoils.SingleCoil,
                CoilOrentations = new CoilOrentation[]
                {
                    CoilOrentation.R1R2
                },
                RelayContacts = new RelayContactType[]
                {
                    RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,RelayContactType.NC,
                    RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,RelayContactType.NC,
                    RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,RelayContactType.NC,
                    RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,RelayContactType.NC
                },
                isLatching = false,
                Specs = new RelayElectricalSpecs
                {
                    CoilResistanceOhm = new Range(310.5, 379.5),
                    OperateCurrentMax = 19.2,
                    ReleaseVoltageMin = 2.0,
                    ContactResistanceFront_mOhm = 210,
                    ContactResistanceBack_mOhm = 210
                }
            },
             new Relay
             {
                 Name = "QN1, 12F4B, 24VDC",
                 CoilVoltage = new int[] { 24 },
                 NoOfCoils = NoOfCoils.SingleCoil,
                 CoilOrentations = new CoilOrentation[]
                    {
                        CoilOrentation.R1R2
                    },
                    RelayContacts = new RelayContactType[]
                    {
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,RelayContactType.NC,
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NO,RelayContactType.NO,
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NO,RelayContactType.NO,
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,RelayContactType.NC
                    },
                    isLatching = false,
                    Specs = new RelayElectricalSpecs
                    {
                        CoilResistanceOhm = new Range(310.5, 379.5),
                        OperateCurrentMax = 19.2,
                        ReleaseVoltageMin = 2.0,
                        ContactResistanceFront_mOhm = 210,
                        ContactResistanceBack_mOhm = 210
                    }
             },
             new Relay
             {
                 Name = "QN1, 12F4B, 50VDC",
                 CoilVoltage = new int[] { 50 },
                 NoOfCoils = NoOfCoils.SingleCoil,
                 CoilOrentations = new CoilOrentation[]
                    {
                        CoilOrentation.R1R2
                    },
                    RelayContacts = new RelayContactType[]
                    {
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,RelayContactType.NC,
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NO,RelayContactType.NO,
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NO,RelayContactType.NO,
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,RelayContactType.NC
                    },
                    isLatching = false,
                    Specs = new RelayElectricalSpecs
                    {
                        CoilResistanceOhm = new Range(1260, 1540),
                        OperateCurrentMax = 19.2,
                        ReleaseVoltageMin = 2.0,
                        ContactResistanceFront_mOhm = 210,
                        ContactResistanceBack_mOhm = 210
                    }
             },
             new Relay
             {
                 Name = "QN1, 8F8B, 50VDC",
                 CoilVoltage = new int[] { 50 },
                 NoOfCoils = NoOfCoils.SingleCoil,
                 CoilOrentations = new CoilOrentation[]
                 {
                     CoilOrentation.R1R2
                 },
                 RelayContacts = new RelayContactType[]
                    {
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,RelayContactType.NC,
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,RelayContactType.NC,
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,RelayContactType.NC,
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,RelayContactType.NC
                    },
                     isLatching = false,
                     Specs = new RelayElectricalSpecs
                     {
                         CoilResistanceOhm = new Range(1260, 1540),
                         OperateCurrentMax = 19.2,
                         ReleaseVoltageMin = 2.0,
                         ContactResistanceFront_mOhm = 210,
                         ContactResistanceBack_mOhm = 210
                     }
             },
             new Relay
             {
                 Name = "QNA1, 8F8B, 24VDC",
                 CoilVoltage = new int[] { 24 },
                 NoOfCoils = NoOfCoils.SingleCoil,
                 CoilOrentations = new CoilOrentation[]
                 {
                     CoilOrentation.R1R2,
                 },
                 RelayContacts = new RelayContactType[]
                    {
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,RelayContactType.NC,
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,RelayContactType.NC,
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,RelayContactType.NC,
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,RelayContactType.NC
                    },
                 isLatching = false,
                 Specs = new RelayElectricalSpecs
                 {
                     CoilResistanceOhm = new Range(193.5, 236.5),
                     OperateVoltageMax = 19.2,
                     ReleaseVoltageMin = 2.0,
                     ContactResistanceFront_mOhm = 210,
                     ContactResistanceBack_mOhm = 210
                 }
             },
             new Relay
             {
                 Name = "QNA1, 12F4B, 24VDC",
                 CoilVoltage = new int[] { 24 },
                 NoOfCoils = NoOfCoils.SingleCoil,
                 CoilOrentations = new CoilOrentation[]
                 {
                     CoilOrentation.R1R2
                 },
                 RelayContacts = new RelayContactType[]
                    {
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,RelayContactType.NC,
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NO,RelayContactType.NO,
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NO,RelayContactType.NO,
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,RelayContactType.NC
                    },
                 isLatching = false,
                 Specs = new RelayElectricalSpecs
                 {
                     CoilResistanceOhm = new Range(193.5, 236.5),
                     OperateVoltageMax = 19.2,
                     ReleaseVoltageMin = 2.0,
                     ContactResistanceFront_mOhm = 210,
                     ContactResistanceBack_mOhm = 210
                 }
             },
             new Relay
             {
                 Name = "QNA1K, 6F6B, 24VDC",
                 CoilVoltage = new int[] { 24 },
                 NoOfCoils = NoOfCoils.SingleCoil,
                 CoilOrentations = new CoilOrentation[]
                    {
                        CoilOrentation.R1R2
                    },
                 RelayContacts = new RelayContactType[]
                 {
                        RelayContactType.NO,RelayContactType.NC,RelayContactType.NC,RelayContactType.NA,
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,RelayContactType.NA,
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,RelayContactType.NA,
                        RelayContactType.NO,RelayContactType.NC,RelayContactType.NC,RelayContactType.NA
                 },
                 isLatching = false,
                 Specs = new RelayElectricalSpecs
                 {
                        CoilResistanceOhm = new Range(900, 1100),
                        OperateVoltageMax = 19.2,
                        OperateCurrentMax = 20,
                        ReleaseVoltageMin = 2.0,
                        ContactResistanceFront_mOhm = 210,
                        ContactResistanceBack_mOhm = 210,
                        PickupTime_ms = 200,
                        ReleaseTime_ms = 200
                 }
             },
             new Relay
             {
                 Name = "QNA1K, 4F4B, 24VDC",
                 CoilVoltage = new int[] { 24 },
                 NoOfCoils = NoOfCoils.SingleCoil,
                 CoilOrentations = new CoilOrentation[]
                    {
                        CoilOrentation.R1R2
                    },
                 RelayContacts = new RelayContactType[]
                    {
                        RelayContactType.NO,RelayContactType.NA,RelayContactType.NC,RelayContactType.NA,
                        RelayContactType.NO,RelayContactType.NA,RelayContactType.NC,RelayContactType.NA,
                        RelayContactType.NO,RelayContactType.NA,RelayContactType.NC,RelayContactType.NA,
                        RelayContactType.NO,RelayContactType.NA,RelayContactType.NC,RelayContactType.NA
                 },
                 isLatching = false,
                 Specs = new RelayElectricalSpecs
                 {
                     CoilResistanceOhm = new Range(900, 1100),
                     OperateVoltageMax = 19.2,
                     OperateCurrentMax = 20,
                     ReleaseVoltageMin = 2.0,
                     ContactResistanceFront_mOhm = 210,
                     ContactResistanceBack_mOhm = 210,
                     PickupTime_ms = 200,
                     ReleaseTime_ms = 200
                 }
             },
             new Relay
             {
                 Name = "QBCA1, 2HF4B, 24VDC",
                 CoilVoltage = new int[] { 24 },
                 NoOfCoils = NoOfCoils.SingleCoil,
                 CoilOrentations = new CoilOrentation[]
                    {
                        CoilOrentation.R1R2
                    },
                 RelayContacts = new RelayContactType[]
                 {
                        RelayContactType.NA,RelayContactType.NA,RelayContactType.NC,RelayContactType.NC,
                        RelayContactType.NA,RelayContactType.NA,RelayContactType.NA,RelayContactType.NA,
                        RelayContactType.NO,RelayContactType.NA,RelayContactType.NO,RelayContactType.NA,
                        RelayContactType.NA,RelayContactType.NA,RelayContactType.NC,RelayContactType.NC
                 },
                 isLatching = false,
                 Specs = new RelayElectricalSpecs
                 {
                     CoilResistanceOhm = new Range(187.2, 228.8),
                     OperateCurrentMax = 19.2,
                     ReleaseVoltageMin = 2.0,
                     ContactResistanceFront_mOhm = 210,
                     ContactResistanceBack_mOhm = 210
                 }
             },
             new Relay
             {
                 Name = "QNN1, 4F4B, 24VDC",
                 CoilVoltage = new int[] { 24,24 },
                 NoOfCoils = NoOfCoils.DoubleCoil,
                 CoilOrentations = new CoilOrentation[]
                    {
                        CoilOrentation.R1R3,
                        CoilOrentation.R2R4
                    },
                 RelayContacts = new RelayContactType[]
                    {
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,RelayContactType.NC,RelayContactType.NO,
                        RelayContactType.NO,RelayContactType.NC,RelayContactType.NC,RelayContactType.NO,RelayContactType.NO,
                        RelayContactType.NC,RelayContactType.NC,RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,
                        RelayContactType.NC
                    },
                 isLatching = false,
                 Specs = new RelayElectricalSpecs
                 {
                     CoilResistanceOhm = new Range(283.5, 346.5),
                     ReleaseVoltageMin = 2.0,
                     ContactResistanceFront_mOhm = 210,
                     ContactResistanceBack_mOhm = 210

                 }
             },
             new Relay
             {
                 Name = "QBA1, 8F8B, 24VDC",
                 CoilVoltage = new int[] { 24},
                 NoOfCoils = NoOfCoils.SingleCoil,
                 CoilOrentations = new CoilOrentation[]
                 {
                     CoilOrentation.R1R2
                 },
                 RelayContacts = new RelayContactType[]
                    {
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,RelayContactType.NC,RelayContactType.NO,
                        RelayContactType.NO,RelayContactType.NC,RelayContactType.NC,RelayContactType.NO,RelayContactType.NO,
                        RelayContactType.NC,RelayContactType.NC,RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,
                        RelayContactType.NC
                    },
                 isLatching = false,
                 Specs = new RelayElectricalSpecs
                 {
                     CoilResistanceOhm = new Range(187.2, 228.8),
                     OperateCurrentMax = 19.2,
                     ReleaseVoltageMin = 2.0,
                     ContactResistanceFront_mOhm = 210,
                     ContactResistanceBack_mOhm = 210

                 }
             },
             new Relay
             {
                 Name = "QT2, 2F1B, 10VDC",
                 CoilVoltage = new int[] { 10},
                 NoOfCoils = NoOfCoils.SingleCoil,
                 CoilOrentations = new CoilOrentation[]
                 {
                     CoilOrentation.R1R2
                 },
                 RelayContacts = new RelayContactType[]
                    {
                        RelayContactType.NO,RelayContactType.NA,RelayContactType.NC,RelayContactType.NA,RelayContactType.NA,
                        RelayContactType.NA,RelayContactType.NA,RelayContactType.NA,RelayContactType.NA,RelayContactType.NA,
                        RelayContactType.NA,RelayContactType.NA,RelayContactType.NO,RelayContactType.NA,RelayContactType.NA,
                        RelayContactType.NA
                    },
                 isLatching = false,
                 Specs = new RelayElectricalSpecs
                 {
                     CoilResistanceOhm = new Range(310.5, 379.5),
                     OperateCurrentMax = 19.2,
                     ReleaseVoltageMin = 2.0,
                     ContactResistanceFront_mOhm = 210,
                     ContactResistanceBack_mOhm = 210
                 }
             },
             new Relay
             {
                 Name = "QNN1, 6F2B, 24VDC",
                 CoilVoltage = new int[] { 24,24 },
                 NoOfCoils = NoOfCoils.DoubleCoil,
                 CoilOrentations = new CoilOrentation[]
                    {
                        CoilOrentation.R1R3,
                        CoilOrentation.R2R4
                    },
                 RelayContacts = new RelayContactType[]
                    {
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,RelayContactType.NC,RelayContactType.NO,
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NO,RelayContactType.NO,RelayContactType.NO,
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,
                        RelayContactType.NC
                    },
                 isLatching = false,
                 Specs = new RelayElectricalSpecs
                 {
                     CoilResistanceOhm = new Range(283.5, 346.5),
                     ReleaseVoltageMin = 2.0,
                     ContactResistanceFront_mOhm = 210,
                     ContactResistanceBack_mOhm = 210

                 }
             },
             new Relay
             {
                 Name = "QNNA1, 4F4B, 24VDC",
                 CoilVoltage = new int[] { 24,24 },
                 NoOfCoils = NoOfCoils.DoubleCoil,
                 CoilOrentations = new CoilOrentation[]
                    {
                        CoilOrentation.R1R3,
                        CoilOrentation.R2R4
                    },
                 RelayContacts = new RelayContactType[]
                    {
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,RelayContactType.NC,RelayContactType.NO,
                        RelayContactType.NO,RelayContactType.NC,RelayContactType.NC,RelayContactType.NO,RelayContactType.NO,
                        RelayContactType.NC,RelayContactType.NC,RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,
                        RelayContactType.NC
                    },
                 isLatching = false,
                 Specs = new RelayElectricalSpecs
                 {
                     CoilResistanceOhm = new Range(207, 253),
                     ReleaseVoltageMin = 2.0,
                     ContactResistanceFront_mOhm = 210,
                     ContactResistanceBack_mOhm = 210

                 }
             },
             new Relay
             {
                 Name = "QNNA1, 6F2B, 24VDC",
                 CoilVoltage = new int[] { 24,24 },
                 NoOfCoils = NoOfCoils.DoubleCoil,
                 CoilOrentations = new CoilOrentation[]
                    {
                        CoilOrentation.R1R3,
                        CoilOrentation.R2R4
                    },
                 RelayContacts = new RelayContactType[]
                    {
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,RelayContactType.NC,RelayContactType.NO,
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NO,RelayContactType.NO,RelayContactType.NO,
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,
                        RelayContactType.NC
                    },
                 isLatching = false,
                 Specs = new RelayElectricalSpecs
                 {
                     CoilResistanceOhm = new Range(207, 253),
                     ReleaseVoltageMin = 2.0,
                     ContactResistanceFront_mOhm = 210,
                     ContactResistanceBack_mOhm = 210

                 }
             },
             new Relay
             {
                 Name = "QL1, 11F4B, 24VDC",
                 CoilVoltage = new int[] { 24,24 },
                 NoOfCoils = NoOfCoils.DoubleCoil,
                 CoilOrentations = new CoilOrentation[]
                    {
                        CoilOrentation.R1R2,
                        CoilOrentation.R3R4
                    },
                 RelayContacts = new RelayContactType[]
                    {
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,RelayContactType.NC,RelayContactType.NO,
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NA,RelayContactType.NO,RelayContactType.NO,
                        RelayContactType.NO,RelayContactType.NO,RelayContactType.NO,RelayContactType.NO,RelayContactType.NC,
                        RelayContactType.NC
                    },
                 isLatching = true,
                 Specs = new RelayElectricalSpecs
                 {
                     PickupCoilResistanceOhm = new Range(135, 165),
                     DropAwayCoilResistanceOhm = new Range(612, 748),
                     OperateVoltageMax = 19.2,
                     ReleaseVoltageRange = new Range(9.6, 19.2),
                     ContactResistanceFront_mOhm = 210,
                     ContactResistanceBack_mOhm = 210
                 }
             },
              new Relay
              {
                 Name = "QECX LED ECR, 4F4B, 110VAC",
                 CoilVoltage = new int[] { 110},
                 NoOfCoils = NoOfCoils.SingleCoil,
                 CoilOrentations = new CoilOrentation[]
                 {
                     CoilOrentation.R1R2
                 },
                 RelayContacts = new RelayContactType[]
                    {
                        RelayContactType.NO,RelayContactType.NC,RelayContactType.NA,RelayContactType.NA,RelayContactType.NO,RelayContactType.NC,RelayContactType.NA,RelayContactType.NA,RelayContactType.NO,
                        RelayContactType.NC,RelayContactType.NA,RelayContactType.NA,RelayContactType.NO,RelayContactType.NC,RelayContactType.NA,
                        RelayContactType.NA
                    },
                 isLatching = false,
                 Specs = new RelayElectricalSpecs
                 {
                     ContactResistanceFront_mOhm = 210,
                     ContactResistanceBack_mOhm = 210,
                     OperateCurrentMax = 107,
                     ReleaseCurrentMin = 72,
                     ReleaseVoltageMin = 20,
                     DropVoltageMax = 10
                 }
             }
        };
    }

    /// <summary>
    /// One catalogue entry. Its array lengths are kept consistent only by the data itself: one
    /// CoilVoltage and one CoilOrentations element for SingleCoil, two of each for DoubleCoil, and
    /// 16 RelayContacts elements in every entry. Code that indexes these arrays in step relies on
    /// those lengths, so a new entry has to keep them.
    /// </summary>
    public class Relay
    {
        /// <summary>
        /// Free display text. No shown code derives any other field from it, so editing it changes
        /// no voltage, coil or contact data.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// One whole-number voltage per coil, aligned by index with CoilOrentations; the
        /// double-coil entries hold {24, 24}. Being int, it cannot hold a fractional rating.
        /// </summary>
        public int[] CoilVoltage { get; set; }
        /// <summary>
        /// Of the 17 entries, 5 are DoubleCoil and 12 are SingleCoil. Every DoubleCoil entry lists
        /// two coil voltages and two orientations.
        /// </summary>
        public NoOfCoils NoOfCoils { get; set; }
        /// <summary>
        /// Aligned by index with CoilVoltage. Every single-coil entry uses R1R2. The four
        /// non-latching double-coil entries use R1R3 then R2R4, while the latching entry uses R1R2
        /// then R3R4.
        /// </summary>
        public CoilOrentation[] CoilOrentations { get; set; }
        /// <summary>
        /// Role of each contact position, index 0 first, with 16 elements in every entry. Counting
        /// the roles gives an entry's mix: the second entry reads NO, NO, NC, NC, then eight NO,
        /// then NO, NO, NC, NC, which is 12 NO and 4 NC.
        /// </summary>
        public RelayContactType[] RelayContacts { get; set; }
        /// <summary>
        /// True for exactly one entry, the double-coil one wired R1R2 and R3R4. That entry's specs
        /// replace CoilResistanceOhm with separate pickup and drop-away coil windows, and replace
        /// ReleaseVoltageMin with ReleaseVoltageRange. Code that reads CoilResistanceOhm therefore
        /// gets null for it.
        /// </summary>
        public bool isLatching { get; set; }
        /// <summary>
        /// Set on every catalogue entry, but the values inside it are partly null, depending on the
        /// entry.
        /// </summary>
        public RelayElectricalSpecs Specs { get; set; }
    }

    /// <summary>
    /// A set of optional limits. An unset double? and an unset Range both stay null, so a consumer
    /// must check each value before comparing a reading against it. Entries differ in which limits
    /// they set: some give an operate current, some an operate voltage, two entries give both, and
    /// the four non-latching double-coil entries give neither. Every CoilResistanceOhm window in
    /// the catalogue spans 10% either side of its midpoint; for example, 310.5 to 379.5 is 345 ±
    /// 34.5, and 1260 to 1540 is 1400 ± 140.
    /// </summary>
    public class RelayElectricalSpecs
    {
        // Coil Resistance
        public Range CoilResistanceOhm { get; set; }
        /// <summary>
        /// Wherever an entry sets it, the value is 19.2. In the latching entry this also equals the
        /// top of ReleaseVoltageRange.
        /// </summary>
        public double? OperateVoltageMax { get; set; }
        /// <summary>
        /// Most entries that set it use 19.2. The two entries that also set OperateVoltageMax use
        /// 20 here, and the single entry that sets ReleaseCurrentMin uses 107.
        /// </summary>
        public double? OperateCurrentMax { get; set; }
        /// <summary>
        /// Every entry that sets it uses 2.0, except the entry that gives no coil resistance window
        /// at all, which uses 20. The latching entry leaves it null and gives ReleaseVoltageRange
        /// instead.
        /// </summary>
        public double? ReleaseVoltageMin { get; set; }
        /// <summary>
        /// Set by one entry only, to 72. That same entry sets OperateCurrentMax to 107 and
        /// DropVoltageMax to 10, and it gives no coil resistance window.
        /// </summary>
        public double? ReleaseCurrentMin { get; set; }
        /// <summary>
        /// All 17 entries set both this and the back value to 210. The _mOhm suffix names the unit
        /// the numbers are written in, so a reading compared against this field has to be in the
        /// same unit.
        /// </summary>
        public double? ContactResistanceFront_mOhm { get; set; }
        /// <summary>
        /// Held apart from the front value so that the two can differ, though no catalogue entry
        /// gives them different values.
        /// </summary>
        public double? ContactResistanceBack_mOhm { get; set; }
        /// <summary>
        /// Set only on the two entries that give both an operate voltage and an operate current,
        /// each to 200. It is null everywhere else, so there is no pickup-time limit for the other
        /// 15 entries.
        /// </summary>
        public double? PickupTime_ms { get; set; }
        /// <summary>
        /// Set on the same two entries as PickupTime_ms, also to 200, and null on the rest.
        /// </summary>
        public double? ReleaseTime_ms { get; set; }
        public Range PickupResistance { get; set; }
        public Range DropAwayResistance { get; set; }
        /// <summary>
        /// Used by the latching entry in place of CoilResistanceOhm, because its two windows differ
        /// widely: 135 to 165 here against 612 to 748 for drop-away. Like every coil window in the
        /// catalogue, it is its midpoint ± 10%, here 150 ± 15.
        /// </summary>
        public Range PickupCoilResistanceOhm { get; set; }
        /// <summary>
        /// Set only on the latching entry: 612 to 748, which is 680 ± 68.
        /// </summary>
        public Range DropAwayCoilResistanceOhm { get; set; }
        /// <summary>
        /// Two-sided release limit from 9.6 to 19.2, set only on the latching entry in place of the
        /// one-sided ReleaseVoltageMin. Its lower bound is half its upper bound.
        /// </summary>
        public Range ReleaseVoltageRange { get; set; }
        /// <summary>
        /// Set only on the entry that has no coil resistance window, to 10, which is half of that
        /// entry's ReleaseVoltageMin of 20.
        /// </summary>
        public double? DropVoltageMax { get; set; }
    }
}

namespace Relay_Tester
{
    /// <summary>
    /// Role of one contact. NS is the "nothing measured yet" start value.
    /// </summary>
    public enum RelayContactType
    {
        /// <summary>
        /// First member, with underlying value 0. Because of this, default(RelayContactType) and
        /// any unassigned RelayContactType property, such as ContactResult.Type before it is set,
        /// read as NO rather than NS.
        /// </summary>
        NO,
        /// <summary>
        /// Together with NO, the role used on most catalogue positions; the first entry has 8 of
        /// each.
        /// </summary>
        NC,
        /// <summary>
        /// Appears in catalogue arrays alongside NO and NC. In one entry, 13 of the 16 positions
        /// are NA, leaving 2 NO and 1 NC.
        /// </summary>
        NA,
        /// <summary>
        /// No catalogue entry uses this value, so a position holding NS never matches any
        /// RelayContacts element. Since it is not the first member, it has to be assigned
        /// explicitly wherever it is wanted as a start value.
        /// </summary>
        NS
    }

    /// <summary>
    /// SingleCoil is the first member, so it is the default value of this type. The catalogue sets
    /// NoOfCoils explicitly on every entry.
    /// </summary>
    public enum NoOfCoils
    {
        SingleCoil,
        /// <summary>
        /// Every entry with this value lists two coil voltages and two orientations.
        /// </summary>
        DoubleCoil
    }

    /// <summary>
    /// Members are used only through CoilOrentations, one per coil. R1R2 is the first member and so
    /// the default; it is also the only member that appears in single-coil entries.
    /// </summary>
    public enum CoilOrentation
    {
        R1R2,
        R1R3,
        R2R4,
        R3R4
    }

    /// <summary>
    /// An inclusive window of allowed values.
    /// </summary>
    public class Range
    {
        /// <summary>
        /// Stores the bounds as given, min first. Every Range in the catalogue is created with its
        /// own new call, so each spec holds a separate instance and changing one entry's window
        /// leaves every other entry untouched.
        /// </summary>
        public Range(double min, double max)
        {
            Min = min;
            Max = max;
        }

        /// <summary>
        /// Min and Max are both settable after construction, so any holder of a Range can change it
        /// in place. Every other holder of the same instance then sees the new bounds.
        /// </summary>
        public double Min { get; set; }
        public double Max { get; set; }
    }
}
