using CoreInterop;
using Xunit;
using Xunit.Abstractions;
using static ObbeNo.DataModelIdsClr;
namespace Tests.Handlers
{
    public class DebugTests
    {
        private readonly ITestOutputHelper o;
        public DebugTests(ITestOutputHelper o) { this.o = o; }
        [Fact]
        public void D()
        {
            using (HandlerSession s = new HandlerSession().Option(FeatureEnum.FEAT_STAPLE, ValueEnum.FS_UNSPECIFIED, ValueEnum.FS_STAPLE_1).Start())
            {
                o.WriteLine("ref: " + s.GetOption(FeatureEnum.FEAT_STAPLE));
                var m = s.UIServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_STAPLE));
                o.WriteLine("mgr: " + m.GetCurrentValue() + " spec " + m.IsSpecified() + " def " + m.GetDefaultValue());
                s.SetOption(FeatureEnum.FEAT_STAPLE, ValueEnum.FS_STAPLE_1);
                o.WriteLine("mgr2: " + m.GetCurrentValue() + " spec " + m.IsSpecified());
                o.WriteLine("ref2: " + s.GetOption(FeatureEnum.FEAT_STAPLE));
            }
        }
    }
}
