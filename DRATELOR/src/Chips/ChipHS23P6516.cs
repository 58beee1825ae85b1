/*
 * Describes one chip model to the rest of the program as named special function registers, memory
 * regions and a debug configuration. The constructor sets the names and then runs two setup
 * methods. These append to lists inherited from ChipHS23P46: first the registers, each with an
 * optional set of eight bit children, then three memory regions. The registers defined here lie
 * between 0x80 and 0xFF, the same span the second memory region marks as not visible.
 * GetDebugDevice does not touch that state and builds a fresh fixed configuration on each call.
 */
namespace DRATELOR.Chips
{
    /// <summary>
    /// Describes the HS23P6516 chip on top of ChipHS23P46. The base constructor runs first, so the
    /// registers and RAM regions added here come after anything the base class puts in the same
    /// lists.
    /// </summary>
    public class ChipHS23P6516 : ChipHS23P46
    {
        /// <summary>
        /// Both Init methods only append to the inherited Sfrs and Rams lists, so they do not
        /// depend on each other.
        /// </summary>
        public ChipHS23P6516()
        {
            // Name and Description are set to the same string.
            this.Name = "HS23P6516";
            this.Description = "HS23P6516";
            this.InitSfrs();
            this.InitRams();
        }

        /// <summary>
        /// Each register entry repeats its address three times. Bit fields are added as children of
        /// their register. For a bit field, the second argument is the bit position (0 to 7) and
        /// the third and fourth repeat the parent register's address. A bit named "--" fills an
        /// unnamed position, so every register with bit fields lists eight children in order from
        /// bit 0 to bit 7. Registers are added in the order they appear here.
        /// </summary>
        private void InitSfrs()
        {
            // Registers without bit fields are added in a single call. L, H, R, Z, Y and X take
            // the six consecutive addresses 0x80 to 0x85. The name Z also appears as bit 0 of
            // PFLAG, so a name alone does not pick out one entry.
            this.Sfrs.Add(new Sfr("L", 0x80, 0x80, 0x80, true));
            this.Sfrs.Add(new Sfr("H", 0x81, 0x81, 0x81, true));
            this.Sfrs.Add(new Sfr("R", 0x82, 0x82, 0x82, true));
            this.Sfrs.Add(new Sfr("Z", 0x83, 0x83, 0x83, true));
            this.Sfrs.Add(new Sfr("Y", 0x84, 0x84, 0x84, true));
            this.Sfrs.Add(new Sfr("X", 0x85, 0x85, 0x85, true));

            // The bit fields are filled in before the register is added to Sfrs. The same pattern
            // is used for every register that has bit fields.
            Sfr sfr = new Sfr("PFLAG", 0x86, 0x86, 0x86, true);
            // PFLAG names positions 0 to 2 and 6 to 7. Positions 3 to 5 are filled with "--" so
            // the children still number eight and each child's list index equals its bit position;
            // for example, PD is child index 6 and bit 6.
            sfr.Bits.Add(new Sfr("Z", 0, 0x86, 0x86, true));
            sfr.Bits.Add(new Sfr("DC", 1, 0x86, 0x86, true));
            sfr.Bits.Add(new Sfr("C", 2, 0x86, 0x86, true));
            sfr.Bits.Add(new Sfr("--", 3, 0x86, 0x86, true));
            sfr.Bits.Add(new Sfr("--", 4, 0x86, 0x86, true));
            sfr.Bits.Add(new Sfr("--", 5, 0x86, 0x86, true));
            sfr.Bits.Add(new Sfr("PD", 6, 0x86, 0x86, true));
            sfr.Bits.Add(new Sfr("TO", 7, 0x86, 0x86, true));
            this.Sfrs.Add(sfr);

            // RBANK has one named bit, RBANKS0 at position 0. The other seven children are
            // placeholders that keep the list eight long.
            sfr = new Sfr("RBANK", 0x87, 0x87, 0x87, true);
            sfr.Bits.Add(new Sfr("RBANKS0", 0, 0x87, 0x87, true));
            sfr.Bits.Add(new Sfr("--", 1, 0x87, 0x87, true));
            sfr.Bits.Add(new Sfr("--", 2, 0x87, 0x87, true));
            sfr.Bits.Add(new Sfr("--", 3, 0x87, 0x87, true));
            sfr.Bits.Add(new Sfr("--", 4, 0x87, 0x87, true));
            sfr.Bits.Add(new Sfr("--", 5, 0x87, 0x87, true));
            sfr.Bits.Add(new Sfr("--", 6, 0x87, 0x87, true));
            sfr.Bits.Add(new Sfr("--", 7, 0x87, 0x87, true));
            this.Sfrs.Add(sfr);

            // W0 to W7 take eight consecutive addresses. Wn sits at 0x88 + n, so W7 is at 0x88 + 7
            // = 0x8F.
            this.Sfrs.Add(new Sfr("W0", 0x88, 0x88, 0x88, true));
            this.Sfrs.Add(new Sfr("W1", 0x89, 0x89, 0x89, true));
            this.Sfrs.Add(new Sfr("W2", 0x8a, 0x8a, 0x8a, true));
            this.Sfrs.Add(new Sfr("W3", 0x8b, 0x8b, 0x8b, true));
            this.Sfrs.Add(new Sfr("W4", 0x8c, 0x8c, 0x8c, true));
            this.Sfrs.Add(new Sfr("W5", 0x8d, 0x8d, 0x8d, true));
            this.Sfrs.Add(new Sfr("W6", 0x8e, 0x8e, 0x8e, true));
            this.Sfrs.Add(new Sfr("W7", 0x8f, 0x8f, 0x8f, true));
            // The @ in @HL and @YZ is part of the name string and is kept exactly as given.
            this.Sfrs.Add(new Sfr("@HL", 0x90, 0x90, 0x90, true));
            this.Sfrs.Add(new Sfr("@YZ", 0x91, 0x91, 0x91, true));
            // No entry is made for 0x92, so the list jumps from @YZ at 0x91 to PCL at 0x93. PCH
            // sits one address above PCL.
            this.Sfrs.Add(new Sfr("PCL", 0x93, 0x93, 0x93, true));
            this.Sfrs.Add(new Sfr("PCH", 0x94, 0x94, 0x94, true));

            // OSCM names bits 1 to 4 only, leaving bit 0 and bits 5 to 7 as placeholders. CPUM0
            // and CPUM1 sit side by side at positions 3 and 4.
            sfr = new Sfr("OSCM", 0x95, 0x95, 0x95, true);
            sfr.Bits.Add(new Sfr("--", 0, 0x95, 0x95, true));
            sfr.Bits.Add(new Sfr("STPHX", 1, 0x95, 0x95, true));
            sfr.Bits.Add(new Sfr("CLKMD", 2, 0x95, 0x95, true));
            sfr.Bits.Add(new Sfr("CPUM0", 3, 0x95, 0x95, true));
            sfr.Bits.Add(new Sfr("CPUM1", 4, 0x95, 0x95, true));
            sfr.Bits.Add(new Sfr("--", 5, 0x95, 0x95, true));
            sfr.Bits.Add(new Sfr("--", 6, 0x95, 0x95, true));
            sfr.Bits.Add(new Sfr("--", 7, 0x95, 0x95, true));
            this.Sfrs.Add(sfr);

            // WDTR has no bit fields. The WDT_ bits are held in the separate register WDTRCON at
            // 0xCC.
            this.Sfrs.Add(new Sfr("WDTR", 0x96, 0x96, 0x96, true));

            // INTRQ and INTEN share one layout. At each position from 0 to 6 the names share a
            // stem and end in IF here and IE there; for example, ADCIF and ADCIE are both at
            // position 3. Position 7 is a placeholder in both, so keep the two registers in step
            // if either changes.
            sfr = new Sfr("INTRQ", 0x97, 0x97, 0x97, true);
            sfr.Bits.Add(new Sfr("INT0IF", 0, 0x97, 0x97, true));
            sfr.Bits.Add(new Sfr("INT1IF", 1, 0x97, 0x97, true));
            sfr.Bits.Add(new Sfr("INT2IF", 2, 0x97, 0x97, true));
            sfr.Bits.Add(new Sfr("ADCIF", 3, 0x97, 0x97, true));
            sfr.Bits.Add(new Sfr("T0IF", 4, 0x97, 0x97, true));
            sfr.Bits.Add(new Sfr("TC0IF", 5, 0x97, 0x97, true));
            sfr.Bits.Add(new Sfr("T2IF", 6, 0x97, 0x97, true));
            sfr.Bits.Add(new Sfr("--", 7, 0x97, 0x97, true));
            this.Sfrs.Add(sfr);

            // There is no entry at 0x98 between INTRQ and INTEN, and none at 0x9A after INTEN.
            sfr = new Sfr("INTEN", 0x99, 0x99, 0x99, true);
            sfr.Bits.Add(new Sfr("INT0IE", 0, 0x99, 0x99, true));
            sfr.Bits.Add(new Sfr("INT1IE", 1, 0x99, 0x99, true));
            sfr.Bits.Add(new Sfr("INT2IE", 2, 0x99, 0x99, true));
            sfr.Bits.Add(new Sfr("ADCIE", 3, 0x99, 0x99, true));
            sfr.Bits.Add(new Sfr("T0IE", 4, 0x99, 0x99, true));
            sfr.Bits.Add(new Sfr("TC0IE", 5, 0x99, 0x99, true));
            sfr.Bits.Add(new Sfr("T2IE", 6, 0x99, 0x99, true));
            sfr.Bits.Add(new Sfr("--", 7, 0x99, 0x99, true));
            this.Sfrs.Add(sfr);

            // The port groups here and below list ports 0, 1, 2 and 4 with no port 3, yet their
            // addresses stay consecutive: P4W is at 0x9E, directly after P2W at 0x9D.
            this.Sfrs.Add(new Sfr("P0W", 0x9b, 0x9b, 0x9b, true));
            this.Sfrs.Add(new Sfr("P1W", 0x9c, 0x9c, 0x9c, true));
            this.Sfrs.Add(new Sfr("P2W", 0x9d, 0x9d, 0x9d, true));
            this.Sfrs.Add(new Sfr("P4W", 0x9e, 0x9e, 0x9e, true));

            // PEDGE names only positions 0 and 1; positions 2 to 7 are placeholders.
            sfr = new Sfr("PEDGE", 0x9f, 0x9f, 0x9f, true);
            sfr.Bits.Add(new Sfr("P15G0", 0, 0x9f, 0x9f, true));
            sfr.Bits.Add(new Sfr("P15G1", 1, 0x9f, 0x9f, true));
            sfr.Bits.Add(new Sfr("--", 2, 0x9f, 0x9f, true));
            sfr.Bits.Add(new Sfr("--", 3, 0x9f, 0x9f, true));
            sfr.Bits.Add(new Sfr("--", 4, 0x9f, 0x9f, true));
            sfr.Bits.Add(new Sfr("--", 5, 0x9f, 0x9f, true));
            sfr.Bits.Add(new Sfr("--", 6, 0x9f, 0x9f, true));
            sfr.Bits.Add(new Sfr("--", 7, 0x9f, 0x9f, true));
            this.Sfrs.Add(sfr);

            // Each of the next three port groups has four entries followed by one unused address.
            // P0M to P4M use 0xA0 to 0xA3 and 0xA4 is skipped. P0 to P4 use 0xA5 to 0xA8 and 0xA9
            // is skipped. P0UR to P4UR use 0xAA to 0xAD and 0xAE is skipped.
            this.Sfrs.Add(new Sfr("P0M", 0xa0, 0xa0, 0xa0, true));
            this.Sfrs.Add(new Sfr("P1M", 0xa1, 0xa1, 0xa1, true));
            this.Sfrs.Add(new Sfr("P2M", 0xa2, 0xa2, 0xa2, true));
            this.Sfrs.Add(new Sfr("P4M", 0xa3, 0xa3, 0xa3, true));
            this.Sfrs.Add(new Sfr("P0", 0xa5, 0xa5, 0xa5, true));
            this.Sfrs.Add(new Sfr("P1", 0xa6, 0xa6, 0xa6, true));
            this.Sfrs.Add(new Sfr("P2", 0xa7, 0xa7, 0xa7, true));
            this.Sfrs.Add(new Sfr("P4", 0xa8, 0xa8, 0xa8, true));
            this.Sfrs.Add(new Sfr("P0UR", 0xaa, 0xaa, 0xaa, true));
            this.Sfrs.Add(new Sfr("P1UR", 0xab, 0xab, 0xab, true));
            this.Sfrs.Add(new Sfr("P2UR", 0xac, 0xac, 0xac, true));
            this.Sfrs.Add(new Sfr("P4UR", 0xad, 0xad, 0xad, true));

            // REMCON names all eight positions and has no placeholders. Its REM_SEL0 to REM_SEL4
            // at positions 0 to 4 continue as REM_SEL5 to REM_SEL7 at positions 5 to 7 of LVDCON
            // at 0xCF, so that run of eight names is split across two registers.
            sfr = new Sfr("REMCON", 0xaf, 0xaf, 0xaf, true);
            sfr.Bits.Add(new Sfr("REM_SEL0", 0, 0xaf, 0xaf, true));
            sfr.Bits.Add(new Sfr("REM_SEL1", 1, 0xaf, 0xaf, true));
            sfr.Bits.Add(new Sfr("REM_SEL2", 2, 0xaf, 0xaf, true));
            sfr.Bits.Add(new Sfr("REM_SEL3", 3, 0xaf, 0xaf, true));
            sfr.Bits.Add(new Sfr("REM_SEL4", 4, 0xaf, 0xaf, true));
            sfr.Bits.Add(new Sfr("ELE_EN", 5, 0xaf, 0xaf, true));
            sfr.Bits.Add(new Sfr("D_SEL", 6, 0xaf, 0xaf, true));
            sfr.Bits.Add(new Sfr("IE_SEL", 7, 0xaf, 0xaf, true));
            this.Sfrs.Add(sfr);

            // DUTY0 and DUTY1 take positions 4 and 5. A placeholder at position 3 separates them
            // from LCDPR.
            sfr = new Sfr("LCD_CT0", 0xb0, 0xb0, 0xb0, true);
            sfr.Bits.Add(new Sfr("SCANSEL", 0, 0xb0, 0xb0, true));
            sfr.Bits.Add(new Sfr("RSEL", 1, 0xb0, 0xb0, true));
            sfr.Bits.Add(new Sfr("LCDPR", 2, 0xb0, 0xb0, true));
            sfr.Bits.Add(new Sfr("--", 3, 0xb0, 0xb0, true));
            sfr.Bits.Add(new Sfr("DUTY0", 4, 0xb0, 0xb0, true));
            sfr.Bits.Add(new Sfr("DUTY1", 5, 0xb0, 0xb0, true));
            sfr.Bits.Add(new Sfr("PUMPEN", 6, 0xb0, 0xb0, true));
            sfr.Bits.Add(new Sfr("LCDEN", 7, 0xb0, 0xb0, true));
            this.Sfrs.Add(sfr);

            // LCD_DB, LCD_ADDR and LCD_CT1 at 0xB1 to 0xB3 have no bit fields, unlike LCD_CT0 and
            // LCD_CT2 on either side.
            this.Sfrs.Add(new Sfr("LCD_DB", 0xb1, 0xb1, 0xb1, true));
            this.Sfrs.Add(new Sfr("LCD_ADDR", 0xb2, 0xb2, 0xb2, true));
            this.Sfrs.Add(new Sfr("LCD_CT1", 0xb3, 0xb3, 0xb3, true));

            // LCD_CT2 names positions 0, 1 and 4 only. There is no COMSX2 or COMSX3, and positions
            // 2, 3 and 5 to 7 are placeholders.
            sfr = new Sfr("LCD_CT2", 0xb4, 0xb4, 0xb4, true);
            sfr.Bits.Add(new Sfr("COMSX0", 0, 0xb4, 0xb4, true));
            sfr.Bits.Add(new Sfr("COMSX1", 1, 0xb4, 0xb4, true));
            sfr.Bits.Add(new Sfr("--", 2, 0xb4, 0xb4, true));
            sfr.Bits.Add(new Sfr("--", 3, 0xb4, 0xb4, true));
            sfr.Bits.Add(new Sfr("COMSX4", 4, 0xb4, 0xb4, true));
            sfr.Bits.Add(new Sfr("--", 5, 0xb4, 0xb4, true));
            sfr.Bits.Add(new Sfr("--", 6, 0xb4, 0xb4, true));
            sfr.Bits.Add(new Sfr("--", 7, 0xb4, 0xb4, true));
            this.Sfrs.Add(sfr);

            // From here to TC0D2, registers without bits are still built through the sfr variable
            // and then added, which gives the same entry as a direct Add. Assigning sfr again on
            // the next statement changes only the variable, not the entry already placed in Sfrs.
            sfr = new Sfr("T1M0", 0xb5, 0xb5, 0xb5, true);
            this.Sfrs.Add(sfr);

            sfr = new Sfr("TC1L", 0xb6, 0xb6, 0xb6, true);
            this.Sfrs.Add(sfr);

            sfr = new Sfr("TC1H", 0xb7, 0xb7, 0xb7, true);
            this.Sfrs.Add(sfr);

            sfr = new Sfr("TC0M", 0xb8, 0xb8, 0xb8, true);
            this.Sfrs.Add(sfr);

            sfr = new Sfr("TC0C", 0xb9, 0xb9, 0xb9, true);
            this.Sfrs.Add(sfr);

            sfr = new Sfr("TC0R", 0xba, 0xba, 0xba, true);
            this.Sfrs.Add(sfr);

            sfr = new Sfr("TC0D", 0xbb, 0xbb, 0xbb, true);
            this.Sfrs.Add(sfr);

            // TC0M1 is the only register from 0xB5 to 0xBE with bit fields. It names positions 0
            // to 3 and fills 4 to 7 with placeholders.
            sfr = new Sfr("TC0M1", 0xbc, 0xbc, 0xbc, true);
            sfr.Bits.Add(new Sfr("PWM1OUT", 0, 0xbc, 0xbc, true));
            sfr.Bits.Add(new Sfr("PWM2OUT", 1, 0xbc, 0xbc, true));
            sfr.Bits.Add(new Sfr("TC0M12", 2, 0xbc, 0xbc, true));
            sfr.Bits.Add(new Sfr("TC0M13", 3, 0xbc, 0xbc, true));
            sfr.Bits.Add(new Sfr("--", 4, 0xbc, 0xbc, true));
            sfr.Bits.Add(new Sfr("--", 5, 0xbc, 0xbc, true));
            sfr.Bits.Add(new Sfr("--", 6, 0xbc, 0xbc, true));
            sfr.Bits.Add(new Sfr("--", 7, 0xbc, 0xbc, true));
            this.Sfrs.Add(sfr);

            sfr = new Sfr("TC0D1", 0xbd, 0xbd, 0xbd, true);
            this.Sfrs.Add(sfr);

            sfr = new Sfr("TC0D2", 0xbe, 0xbe, 0xbe, true);
            this.Sfrs.Add(sfr);

            // Address 0xBF is skipped. The SS group at 0xC0, the SD group at 0xD0 and the SU group
            // at 0xE0 share one layout, 0x10 apart. Within each group a port has the same offset
            // from the group base; for example, P4SD is at 0xD0 + 3 = 0xD3, just as P4SS is at
            // 0xC0 + 3.
            this.Sfrs.Add(new Sfr("P0SS", 0xc0, 0xc0, 0xc0, true));
            this.Sfrs.Add(new Sfr("P1SS", 0xc1, 0xc1, 0xc1, true));
            this.Sfrs.Add(new Sfr("P2SS", 0xc2, 0xc2, 0xc2, true));
            this.Sfrs.Add(new Sfr("P4SS", 0xc3, 0xc3, 0xc3, true));
            // 0xC4 and 0xC5 have no entries, so PCTRL and ADPCON take 0xC6 and 0xC7.
            this.Sfrs.Add(new Sfr("PCTRL", 0xc6, 0xc6, 0xc6, true));
            this.Sfrs.Add(new Sfr("ADPCON", 0xc7, 0xc7, 0xc7, true));
            
            // ADM names every position except 3. CHS0 to CHS2 take the three adjacent positions 0
            // to 2.
            sfr = new Sfr("ADM", 0xc8, 0xc8, 0xc8, true);
            sfr.Bits.Add(new Sfr("CHS0", 0, 0xc8, 0xc8, true));
            sfr.Bits.Add(new Sfr("CHS1", 1, 0xc8, 0xc8, true));
            sfr.Bits.Add(new Sfr("CHS2", 2, 0xc8, 0xc8, true));
            sfr.Bits.Add(new Sfr("--", 3, 0xc8, 0xc8, true));
            sfr.Bits.Add(new Sfr("GCHS", 4, 0xc8, 0xc8, true));
            sfr.Bits.Add(new Sfr("EOC", 5, 0xc8, 0xc8, true));
            sfr.Bits.Add(new Sfr("ADS", 6, 0xc8, 0xc8, true));
            sfr.Bits.Add(new Sfr("ADENB", 7, 0xc8, 0xc8, true));
            this.Sfrs.Add(sfr);

            this.Sfrs.Add(new Sfr("ADB", 0xc9, 0xc9, 0xc9, true));

            // ADR splits its two ADCKS bits: ADCKS0 is at position 4 and ADCKS1 at position 6,
            // with a placeholder at 5 between them. ADB0 to ADB3 here are bit children, separate
            // from the register named ADB at 0xC9, which has none.
            sfr = new Sfr("ADR", 0xca, 0xca, 0xca, true);
            sfr.Bits.Add(new Sfr("ADB0", 0, 0xca, 0xca, true));
            sfr.Bits.Add(new Sfr("ADB1", 1, 0xca, 0xca, true));
            sfr.Bits.Add(new Sfr("ADB2", 2, 0xca, 0xca, true));
            sfr.Bits.Add(new Sfr("ADB3", 3, 0xca, 0xca, true));
            sfr.Bits.Add(new Sfr("ADCKS0", 4, 0xca, 0xca, true));
            sfr.Bits.Add(new Sfr("--", 5, 0xca, 0xca, true));
            sfr.Bits.Add(new Sfr("ADCKS1", 6, 0xca, 0xca, true));
            sfr.Bits.Add(new Sfr("--", 7, 0xca, 0xca, true));
            this.Sfrs.Add(sfr);

            // ADT names positions 0 to 3 and 6 to 7; positions 4 and 5 are placeholders.
            sfr = new Sfr("ADT", 0xcb, 0xcb, 0xcb, true);
            sfr.Bits.Add(new Sfr("ADT0", 0, 0xcb, 0xcb, true));
            sfr.Bits.Add(new Sfr("ADT1", 1, 0xcb, 0xcb, true));
            sfr.Bits.Add(new Sfr("ADT2", 2, 0xcb, 0xcb, true));
            sfr.Bits.Add(new Sfr("ADT3", 3, 0xcb, 0xcb, true));
            sfr.Bits.Add(new Sfr("--", 4, 0xcb, 0xcb, true));
            sfr.Bits.Add(new Sfr("--", 5, 0xcb, 0xcb, true));
            sfr.Bits.Add(new Sfr("ADTS0", 6, 0xcb, 0xcb, true));
            sfr.Bits.Add(new Sfr("ADTS1", 7, 0xcb, 0xcb, true));
            this.Sfrs.Add(sfr);

            // WDTRCON names all eight positions: LCD_T0 to LCD_T3 in 0 to 3, and WDT_PRE0 to
            // WDT_PRE2 plus WDT_EN in 4 to 7. No entry is made at 0xCD, between WDTRCON and VREF.
            sfr = new Sfr("WDTRCON", 0xcc, 0xcc, 0xcc, true);
            sfr.Bits.Add(new Sfr("LCD_T0", 0, 0xcc, 0xcc, true));
            sfr.Bits.Add(new Sfr("LCD_T1", 1, 0xcc, 0xcc, true));
            sfr.Bits.Add(new Sfr("LCD_T2", 2, 0xcc, 0xcc, true));
            sfr.Bits.Add(new Sfr("LCD_T3", 3, 0xcc, 0xcc, true));
            sfr.Bits.Add(new Sfr("WDT_PRE0", 4, 0xcc, 0xcc, true));
            sfr.Bits.Add(new Sfr("WDT_PRE1", 5, 0xcc, 0xcc, true));
            sfr.Bits.Add(new Sfr("WDT_PRE2", 6, 0xcc, 0xcc, true));
            sfr.Bits.Add(new Sfr("WDT_EN", 7, 0xcc, 0xcc, true));
            this.Sfrs.Add(sfr);

            // VREF names positions 0 to 2 and 7, leaving 3 to 6 as placeholders. EVHENB at
            // position 7 is the top bit of the byte, worth 1 << 7 = 0x80.
            sfr = new Sfr("VREF", 0xce, 0xce, 0xce, true);
            sfr.Bits.Add(new Sfr("VHS0", 0, 0xce, 0xce, true));
            sfr.Bits.Add(new Sfr("VHS1", 1, 0xce, 0xce, true));
            sfr.Bits.Add(new Sfr("VHS2", 2, 0xce, 0xce, true));
            sfr.Bits.Add(new Sfr("--", 3, 0xce, 0xce, true));
            sfr.Bits.Add(new Sfr("--", 4, 0xce, 0xce, true));
            sfr.Bits.Add(new Sfr("--", 5, 0xce, 0xce, true));
            sfr.Bits.Add(new Sfr("--", 6, 0xce, 0xce, true));
            sfr.Bits.Add(new Sfr("EVHENB", 7, 0xce, 0xce, true));
            this.Sfrs.Add(sfr);

            // LVDCON's only placeholder is position 2, between LVD2X and LVDS0.
            sfr = new Sfr("LVDCON", 0xcf, 0xcf, 0xcf, true);
            sfr.Bits.Add(new Sfr("LVD18", 0, 0xcf, 0xcf, true));
            sfr.Bits.Add(new Sfr("LVD2X", 1, 0xcf, 0xcf, true));
            sfr.Bits.Add(new Sfr("--", 2, 0xcf, 0xcf, true));
            sfr.Bits.Add(new Sfr("LVDS0", 3, 0xcf, 0xcf, true));
            sfr.Bits.Add(new Sfr("LVDS1", 4, 0xcf, 0xcf, true));
            sfr.Bits.Add(new Sfr("REM_SEL5", 5, 0xcf, 0xcf, true));
            sfr.Bits.Add(new Sfr("REM_SEL6", 6, 0xcf, 0xcf, true));
            sfr.Bits.Add(new Sfr("REM_SEL7", 7, 0xcf, 0xcf, true));
            this.Sfrs.Add(sfr);

            this.Sfrs.Add(new Sfr("P0SD", 0xd0, 0xd0, 0xd0, true));
            this.Sfrs.Add(new Sfr("P1SD", 0xd1, 0xd1, 0xd1, true));
            this.Sfrs.Add(new Sfr("P2SD", 0xd2, 0xd2, 0xd2, true));
            this.Sfrs.Add(new Sfr("P4SD", 0xd3, 0xd3, 0xd3, true));
            // Addresses 0xD4 to 0xDF have no entries, so the list jumps from P4SD at 0xD3 to P0SU
            // at 0xE0.
            this.Sfrs.Add(new Sfr("P0SU", 0xe0, 0xe0, 0xe0, true));
            this.Sfrs.Add(new Sfr("P1SU", 0xe1, 0xe1, 0xe1, true));
            this.Sfrs.Add(new Sfr("P2SU", 0xe2, 0xe2, 0xe2, true));
            this.Sfrs.Add(new Sfr("P4SU", 0xe3, 0xe3, 0xe3, true));

            // 0xE4 to 0xE8 are skipped. T1M1 names positions 0 to 4. PWM_W2 is listed at position
            // 3 and PWM_W1 at position 4, so their numeric suffixes run opposite to the bit order.
            sfr = new Sfr("T1M1", 0xe9, 0xe9, 0xe9, true);
            sfr.Bits.Add(new Sfr("T1_OVW", 0, 0xe9, 0xe9, true));
            sfr.Bits.Add(new Sfr("T1_OVS", 1, 0xe9, 0xe9, true));
            sfr.Bits.Add(new Sfr("INT0_W", 2, 0xe9, 0xe9, true));
            sfr.Bits.Add(new Sfr("PWM_W2", 3, 0xe9, 0xe9, true));
            sfr.Bits.Add(new Sfr("PWM_W1", 4, 0xe9, 0xe9, true));
            sfr.Bits.Add(new Sfr("--", 5, 0xe9, 0xe9, true));
            sfr.Bits.Add(new Sfr("--", 6, 0xe9, 0xe9, true));
            sfr.Bits.Add(new Sfr("--", 7, 0xe9, 0xe9, true));
            this.Sfrs.Add(sfr);

            // T2M, T2CL and T2CH take 0xEA to 0xEC without bits. 0xED and 0xEE have no entries
            // before STKP at 0xEF.
            this.Sfrs.Add(new Sfr("T2M", 0xea, 0xea, 0xea, true));
            this.Sfrs.Add(new Sfr("T2CL", 0xeb, 0xeb, 0xeb, true));
            this.Sfrs.Add(new Sfr("T2CH", 0xec, 0xec, 0xec, true));

            // GIE sits in bit 7 of the same register as the three stack pointer bits STKPB0 to
            // STKPB2.
            sfr = new Sfr("STKP", 0xef, 0xef, 0xef, true);
            // STKPB0 to STKPB2 take the three adjacent positions 0 to 2. Read together as one
            // field, they range from 0 to 7.
            sfr.Bits.Add(new Sfr("STKPB0", 0, 0xef, 0xef, true));
            sfr.Bits.Add(new Sfr("STKPB1", 1, 0xef, 0xef, true));
            sfr.Bits.Add(new Sfr("STKPB2", 2, 0xef, 0xef, true));
            sfr.Bits.Add(new Sfr("--", 3, 0xef, 0xef, true));
            sfr.Bits.Add(new Sfr("--", 4, 0xef, 0xef, true));
            sfr.Bits.Add(new Sfr("--", 5, 0xef, 0xef, true));
            sfr.Bits.Add(new Sfr("--", 6, 0xef, 0xef, true));
            sfr.Bits.Add(new Sfr("GIE", 7, 0xef, 0xef, true));
            this.Sfrs.Add(sfr);

            // The stack entries fill every address from 0xF0 to 0xFF, two addresses
            // per listed name.
            this.Sfrs.Add(new Sfr("STK7L", 0xf0, 0xf0, 0xf0, true));
            // This second STK7L takes the odd address right after the first, and every stack name
            // is added this way. STKnL starts at 0xF0 + 2 × (7 − n): for example, STK3L gives 0xF0
            // + 8 = 0xF8 and 0xF9, and STK0L gives 0xFE and 0xFF, which ends the list.
            this.Sfrs.Add(new Sfr("STK7L", 0xf1, 0xf1, 0xf1, true));
            this.Sfrs.Add(new Sfr("STK6L", 0xf2, 0xf2, 0xf2, true));
            this.Sfrs.Add(new Sfr("STK6L", 0xf3, 0xf3, 0xf3, true));
            this.Sfrs.Add(new Sfr("STK5L", 0xf4, 0xf4, 0xf4, true));
            this.Sfrs.Add(new Sfr("STK5L", 0xf5, 0xf5, 0xf5, true));
            this.Sfrs.Add(new Sfr("STK4L", 0xf6, 0xf6, 0xf6, true));
            this.Sfrs.Add(new Sfr("STK4L", 0xf7, 0xf7, 0xf7, true));
            this.Sfrs.Add(new Sfr("STK3L", 0xf8, 0xf8, 0xf8, true));
            this.Sfrs.Add(new Sfr("STK3L", 0xf9, 0xf9, 0xf9, true));
            this.Sfrs.Add(new Sfr("STK2L", 0xfa, 0xfa, 0xfa, true));
            this.Sfrs.Add(new Sfr("STK2L", 0xfb, 0xfb, 0xfb, true));
            this.Sfrs.Add(new Sfr("STK1L", 0xfc, 0xfc, 0xfc, true));
            this.Sfrs.Add(new Sfr("STK1L", 0xfd, 0xfd, 0xfd, true));
            this.Sfrs.Add(new Sfr("STK0L", 0xfe, 0xfe, 0xfe, true));
            this.Sfrs.Add(new Sfr("STK0L", 0xff, 0xff, 0xff, true));
        }

        /// <summary>
        /// Builds three memory regions, all in bank 0. For each one, StartAddr, UpdateAddr,
        /// ReadStartAddr and WriteStartAddr are equal.
        /// </summary>
        private void InitRams()
        {
            Ram item = new Ram();
            // The four address fields of a region all get the same value. Moving a region
            // therefore means changing all four lines together, plus Size if its end should stay
            // put.
            item.StartAddr = 0;
            item.UpdateAddr = 0;
            item.ReadStartAddr = 0;
            item.WriteStartAddr = 0;
            item.Visable = true;
            item.Bank = 0;
            // 0x40 is 64 bytes, covering 0x00 to 0x3F. No region here starts at 0x40, so 0x40 to
            // 0x7F is not described.
            item.Size = 0x40;
            this.Rams.Add(item);
            // A new Ram is created before each region's fields are set, so the three entries added
            // to Rams are distinct instances.
            item = new Ram();
            // This region covers 0x80 to 0xFF (0x80 + 0x80 = 0x100), the same address span as the
            // registers defined in InitSfrs.
            item.StartAddr = 0x80;
            item.UpdateAddr = 0x80;
            item.ReadStartAddr = 0x80;
            item.WriteStartAddr = 0x80;
            // This is the only region with Visable set to false. It is the one that overlaps the
            // register addresses.
            item.Visable = false;
            item.Bank = 0;
            item.Size = 0x80;
            this.Rams.Add(item);
            // Together the three regions describe 0x40 + 0x80 + 0x80 = 0x140 addresses in bank 0.
            // That is the range 0x00 to 0x17F minus the undescribed 0x40 to 0x7F.
            item = new Ram();
            // This region starts exactly where the previous one ends, at 0x100, and covers up to
            // 0x17F.
            item.StartAddr = 0x100;
            item.UpdateAddr = 0x100;
            item.ReadStartAddr = 0x100;
            item.WriteStartAddr = 0x100;
            item.Visable = true;
            item.Bank = 0;
            item.Size = 0x80;
            this.Rams.Add(item);
        }

        /// <summary>
        /// deviceType is not read, so every call returns the same configuration. New DebugDevice
        /// and DebugSimulator objects are built on each call, so changes a caller makes to the
        /// result do not carry over to later calls.
        /// </summary>
        public override DebugDevice GetDebugDevice(string deviceType)
        {
            // The result uses neither Sfrs nor Rams; all its values come from the literals below.
            DebugDevice device = new DebugDevice();
            // Device and simulator both use Type 2 and Version 0. Keep them matched if either
            // changes.
            device.Type = 2;
            device.Version = 0;

            DebugSimulator simulator = new DebugSimulator();
            simulator.Type = 2;
            simulator.Version = 0;
            // Config and CodeFirst are both true, and ConfigID is 3 for this chip.
            simulator.Config = true;
            simulator.CodeFirst = true;
            simulator.ConfigID = 3;

            // The device holds exactly one simulator entry.
            device.SimulatorList.Add(simulator);
            return device;
        }
    }
}
