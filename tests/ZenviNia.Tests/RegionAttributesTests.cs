using ZenviNia.Structure.GSA;
using Xunit;

namespace ZenviNia.Tests
{
    public class RegionAttributesTests
    {
        [Fact]
        public void CopyTakesMeshSettingsButKeepsOwnNameAndSharesMeshTools()
        {
            var source = new RegionAttributes { mName = "slab", mType = REGIONTYPE.TWOD_MESH, mGrid = 4, mLoID = 7 };
            var copy = new RegionAttributes(source);
            Assert.Equal(4, copy.mGrid);
            Assert.Equal("", copy.mName);
            Assert.Equal(1, copy.mLoID);
            Assert.Same(source.mMeshTools, copy.mMeshTools);
        }
    }
}
