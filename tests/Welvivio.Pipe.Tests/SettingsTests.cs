/*
 * Runs every material catalogue through Native.MaterialJob, building each material from a native
 * record with only its Name set. It then checks that the size-record wrappers read and write their
 * native fields. The cable and trench catalogues are taken for one type each, so only that type's
 * table is cleared and refilled by the job. The size checks keep the raw record pointers so that
 * writes made through the wrappers can be read straight from native memory.
 */
using Welvivio.Pipe.Settings;
using Xunit;

namespace Welvivio.Pipe.Tests
{
    public unsafe class SettingsTests
    {
        [Fact]
        public void CableMaterialsAreKeptPerCableType()
        {
            // Only the TelecomCable catalogue is exercised; its factory sets just the name handed
            // in by the job.
            Native.MaterialJob(CableMaterialManager.Instance(CableMaterialManager.CableType.TelecomCable),
                n => new CableMaterial(Native.New(new CABLE_MATERIAL { Name = Native.Text(n) })));
        }

        [Fact]
        public void CasingMaterialsAreKept()
        {
            Native.MaterialJob(CasingMaterialManager.Instance(), n => new CasingMaterial(Native.New(new CASING_MATERIAL { Name = Native.Text(n) })));
        }

        [Fact]
        public void DoubleTrenchMaterialsAreKept()
        {
            Native.MaterialJob(DoubleTrenchMaterialManager.Instance(),
                n => new DoubleTrenchMaterial(Native.New(new DOUBLE_TRENCH_MATERIAL { Name = Native.Text(n) })));
        }

        [Fact]
        public void DuctBankMaterialsAreKept()
        {
            Native.MaterialJob(DuctBankMaterialManager.Instance(), n => new DuctBankMaterial(Native.New(new DUCT_BANK_MATERIAL { Name = Native.Text(n) })));
        }

        [Fact]
        public void InsulationMaterialsAreKept()
        {
            Native.MaterialJob(InsulationMaterialManager.Instance(),
                n => new InsulationMaterial(Native.New(new INSULATION_MATERIAL { Name = Native.Text(n) })));
        }

        [Fact]
        public void PipeBlockMaterialsAreKept()
        {
            Native.MaterialJob(PipeBlockMaterialManager.Instance(), n => new PipeBlockMaterial(Native.New(new PIPE_BLOCK_MATERIAL { Name = Native.Text(n) })));
        }

        [Fact]
        public void PipeMaterialsAreKept()
        {
            Native.MaterialJob(PipeMaterialManager.Instance(), n => new PipeMaterial(Native.New(new PIPE_MATERIAL { Name = Native.Text(n) })));
        }

        [Fact]
        public void TrenchMaterialsAreKeptPerTrenchType()
        {
            // Only the CableTrench catalogue is exercised, unlike ErrorPathTests, which uses
            // WaterTrench.
            Native.MaterialJob(TrenchMaterialManager.Instance(TrenchMaterialManager.TrenchType.CableTrench),
                n => new TrenchMaterial(Native.New(new TRENCH_MATERIAL { Name = Native.Text(n) })));
        }

        [Fact]
        public void SizeRecordsAreReadAndWrittenInPlace()
        {
            // Each Name is read back as a string from the CharBuffer set on the native record.
            Assert.Equal("3x95", new CableSize(Native.New(new CABLE_SIZE { Name = Native.Text("3x95") })).Name);
            Assert.Equal("2x600", new DoubleTrenchSize(Native.New(new DOUBLE_TRENCH_SIZE { Name = Native.Text("2x600") })).Name);
            Assert.Equal("3x4", new DuctBankSize(Native.New(new DUCT_BANK_SIZE { Name = Native.Text("3x4") })).Name);
            Assert.Equal("2x2", new PipeBlockSize(Native.New(new PIPE_BLOCK_SIZE { Name = Native.Text("2x2") })).Name);

            // The pointers are kept so the later asserts read the records without going through
            // the wrappers.
            CASING_SIZE* casing = (CASING_SIZE*)Native.New(new CASING_SIZE { NominalDiameter = 400 });
            INSULATION_SIZE* insulation = (INSULATION_SIZE*)Native.New(new INSULATION_SIZE { NominalDiameter = 100 });
            PIPE_SIZE* pipe = (PIPE_SIZE*)Native.New(new PIPE_SIZE { NominalDiameter = 200 });
            TRENCH_SIZE* trench = (TRENCH_SIZE*)Native.New(new TRENCH_SIZE { InnerWidth = 800 });
            CasingSize casingSize = new CasingSize((System.IntPtr)casing);
            InsulationSize insulationSize = new InsulationSize((System.IntPtr)insulation);
            PipeSize pipeSize = new PipeSize((System.IntPtr)pipe);
            TrenchSize trenchSize = new TrenchSize((System.IntPtr)trench);
            // The getters return the values placed by Native.New.
            Assert.Equal(400, casingSize.NominalDiameter);
            Assert.Equal(100, insulationSize.NominalDiameter);
            Assert.Equal(200, pipeSize.NominalDiameter);
            Assert.Equal(800, trenchSize.InnerWidth);
            // Each new value is checked against the raw pointer below, so the asserts show that
            // the setters write into the native record itself.
            casingSize.NominalDiameter = 450;
            insulationSize.NominalDiameter = 120;
            pipeSize.NominalDiameter = 250;
            trenchSize.InnerWidth = 900;
            Assert.Equal(450, casing->NominalDiameter);
            Assert.Equal(120, insulation->NominalDiameter);
            Assert.Equal(250, pipe->NominalDiameter);
            Assert.Equal(900, trench->InnerWidth);
        }
    }
}
