using DebugService;
using DRATELOR.ConfigForms;
using DRATELOR.Src.GUIs.ConfigForms;

namespace DRATELOR.Chips
{
    /// <summary>
    /// HS16F3211: PICC core, configured with FormHS16F3211Config, debugged by DebugerHS16F3612.
    /// </summary>
    public class ChipHS16F3211 : AbstractChip
    {
        /// <summary>
        /// Sets the family's sizes, registers, patterns and form.
        /// </summary>
        public ChipHS16F3211()
        {
            Description = Name = "HS16F3211";
            UserRomSize = 2048;
            OtpBodySize = 2048;
            ConfigAddr = 0x2000;
            Banks = 2;
            RamBank = 0x80;
            Common = 0x10;
            PCRegisterAddr = new uint[] { 0x02, 0x0A };
            CallInst = new InstItem(0x2000, 0x3800);
            ReturnInst = new InstItem(0x0008, 0x3FFF);
            CLangCompilerOption = "-core picc";
            AddRam(0x20, 0x60, 0);
            AddRam(0xA0, 0x20, 1);
            ConfigForm = new FormHS16F3211Config();
            ConfigForm.Chip = this;
        }

        /// <summary>
        /// A new DebugerHS16F3612.
        /// </summary>
        public override AbstractDebuger CreateDebuger()
        {
            return new DebugerHS16F3612();
        }
    }

    /// <summary>
    /// HS16F3311: an HS16F3211 with twice the program memory.
    /// </summary>
    public class ChipHS16F3311 : ChipHS16F3211
    {
        /// <summary>
        /// Changes the name and sizes.
        /// </summary>
        public ChipHS16F3311()
        {
            Description = Name = "HS16F3311";
            UserRomSize = 4096;
            OtpBodySize = 4096;
        }
    }

    /// <summary>
    /// HS16F3612: an HS16F3211 configured with FormHS16F3612Config.
    /// </summary>
    public class ChipHS16F3612 : ChipHS16F3211
    {
        /// <summary>
        /// Changes the name, sizes and form.
        /// </summary>
        public ChipHS16F3612()
        {
            Description = Name = "HS16F3612";
            UserRomSize = 4096;
            OtpBodySize = 4096;
            ConfigForm.Dispose();
            ConfigForm = new FormHS16F3612Config();
            ConfigForm.Chip = this;
        }
    }

    /// <summary>
    /// HS2300P: PICC core, configured with FormHS23F2211BConfig, debugged by DebugerPicc.
    /// </summary>
    public class ChipHS2300P : AbstractChip
    {
        /// <summary>
        /// Sets the family's sizes, registers, patterns and form.
        /// </summary>
        public ChipHS2300P()
        {
            Description = Name = "HS2300P";
            UserRomSize = 512;
            OtpBodySize = 512;
            ConfigAddr = 0x2000;
            Banks = 1;
            RamBank = 0x80;
            Common = 0;
            PCRegisterAddr = new uint[] { 0x02, 0x0A };
            CallInst = new InstItem(0x2000, 0x3800);
            ReturnInst = new InstItem(0x0008, 0x3FFF);
            CLangCompilerOption = "-core picc";
            AddRam(0x20, 0x40, 0);
            ConfigForm = new FormHS23F2211BConfig();
            ConfigForm.Chip = this;
        }

        /// <summary>
        /// A new DebugerPicc.
        /// </summary>
        public override AbstractDebuger CreateDebuger()
        {
            return new DebugerPicc();
        }
    }

    /// <summary>
    /// HS2302P: an HS2300P with more program memory.
    /// </summary>
    public class ChipHS2302P : ChipHS2300P
    {
        /// <summary>
        /// Changes the name and sizes.
        /// </summary>
        public ChipHS2302P()
        {
            Description = Name = "HS2302P";
            UserRomSize = 1024;
            OtpBodySize = 1024;
        }
    }

    /// <summary>
    /// Base of the Sonix-core chips: configured with FormHS23P6620Config. Its debugger is
    /// DebugerHS23P6631 (a DebugerSn8c), the one HS23P6610/6612 use; ChipHS23P46 and ChipHS23P10
    /// choose their own.
    /// </summary>
    public abstract class ChipSonixBase : AbstractChip
    {
        /// <summary>
        /// Sets the family's sizes, registers, patterns and form.
        /// </summary>
        protected ChipSonixBase()
        {
            UserRomSize = 4092;
            OtpBodySize = 4096;
            ConfigAddr = 4096;
            Banks = 1;
            RamBank = 0x80;
            Common = 0;
            PCRegisterAddr = new uint[] { 0xCE, 0xCF };
            CallInst = new InstItem(0xC000, 0xC000);
            ReturnInst = new InstItem(0x0E00, 0xFFFF);
            CLangCompilerOption = "-core sn8";
            AddRam(0x00, 0x80, 0);
            ConfigForm = new FormHS23P6620Config();
            ConfigForm.Chip = this;
        }

        /// <summary>
        /// A new DebugerHS23P6631.
        /// </summary>
        public override AbstractDebuger CreateDebuger()
        {
            return new DebugerHS23P6631();
        }
    }

    /// <summary>
    /// HS23P46: Sonix core, debugged by DebugerSn8c.
    /// </summary>
    public class ChipHS23P46 : ChipSonixBase
    {
        /// <summary>
        /// Changes the name.
        /// </summary>
        public ChipHS23P46()
        {
            Description = Name = "HS23P46";
        }

        /// <summary>
        /// A new DebugerSn8c.
        /// </summary>
        public override AbstractDebuger CreateDebuger()
        {
            return new DebugerSn8c();
        }
    }

    /// <summary>
    /// HS23P10: a small Sonix-core chip, debugged by DebugerAc0.
    /// </summary>
    public class ChipHS23P10 : ChipSonixBase
    {
        /// <summary>
        /// Changes the name and sizes.
        /// </summary>
        public ChipHS23P10()
        {
            Description = Name = "HS23P10";
            UserRomSize = 1020;
            OtpBodySize = 1024;
            ConfigAddr = 1024;
        }

        /// <summary>
        /// A new DebugerAc0.
        /// </summary>
        public override AbstractDebuger CreateDebuger()
        {
            return new DebugerAc0();
        }
    }
}
