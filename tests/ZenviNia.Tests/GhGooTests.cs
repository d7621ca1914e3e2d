/*
 * Checks the Grasshopper goo wrappers of the structural types. It covers an enum goo becoming an
 * integer parameter's value, casts between enum goo and integers, names and GH_Integer, and
 * writing then reading through a GH_Chunk. It also checks that a model object casts to its id and
 * that a picker form returns its value.
 */
using GH_IO.Serialization;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using ZenviNia.Forms;
using ZenviNia.GH.Structure;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.GSA;
using Xunit;

namespace ZenviNia.Tests
{
    public class GhGooTests
    {
        [Fact]
        public void DirectionBecomesTheIntegerOfAnIntegerParameter()
        {
            var param = new Param_Integer();
            param.SetPersistentData(new GH_Direction(DIRECTION.YY));
            // The integer parameter stores the direction as its enum's integer value.
            Assert.Equal((int)DIRECTION.YY, param.PersistentData.get_FirstItem(true).Value);
        }

        [Fact]
        public void EnumGooCastsFromAndToIntegerAndName()
        {
            var axis = new GH_CartAxis();
            Assert.True(axis.CastFrom(1));
            Assert.Equal(CARTAXIS.Y, axis.Value);
            // The name " x " casts to X, so surrounding spaces and lower case are accepted here.
            Assert.True(axis.CastFrom(new GH_String(" x ")));
            Assert.Equal(CARTAXIS.X, axis.Value);
            // An integer or name outside the enum fails and leaves the value at X.
            Assert.False(axis.CastFrom(7));
            Assert.False(axis.CastFrom("W"));
            Assert.Equal(CARTAXIS.X, axis.Value);

            axis.Value = CARTAXIS.Z;
            int i = -1;
            string s = null;
            GH_Integer gi = null;
            Assert.True(axis.CastTo(ref i));
            Assert.True(axis.CastTo(ref s));
            Assert.True(axis.CastTo(ref gi));
            // Z converts to 2 as an integer and to "Z" as a name.
            Assert.Equal(2, i);
            Assert.Equal("Z", s);
            Assert.Equal(2, gi.Value);
        }

        [Fact]
        public void EnumGooAndReleaseSurviveWriteThenRead()
        {
            var chunk = new GH_Chunk("item");
            Assert.True(new GH_RegionSpeed(MESHGENSPEED.RIGOROUS).Write(chunk));
            var speed = new GH_RegionSpeed();
            Assert.True(speed.Read(chunk));
            Assert.Equal(MESHGENSPEED.RIGOROUS, speed.Value);
            // Reading a chunk with nothing written to it fails.
            Assert.False(new GH_RegionSpeed().Read(new GH_Chunk("empty")));

            chunk = new GH_Chunk("item");
            new GH_ElemRelease(new StructElementRelease(true, false, false, false, true, true)).Write(chunk);
            var release = new GH_ElemRelease();
            Assert.True(release.Read(chunk));
            // The six release flags come back in the same order as they were written.
            Assert.Equal(new[] { true, false, false, false, true, true },
                new[] { release.Value.ReleaseX, release.Value.ReleaseY, release.Value.ReleaseZ, release.Value.ReleaseXx, release.Value.ReleaseYy, release.Value.ReleaseZz });
        }

        [Fact]
        public void ModelObjectCastsToItsIdOnlyWhenItHoldsOne()
        {
            int id = 0;
            // A material built with id 12 casts to 12. An empty goo holds no id and returns false.
            Assert.True(new GH_StructMaterial(new StructMaterial(12, "S355")).CastTo(ref id));
            Assert.Equal(12, id);
            Assert.False(new GH_StructMaterial().CastTo(ref id));
        }

        [Fact]
        public void PickerReturnsThePickedValue()
        {
            using (var picker = new GSARegionMeshStepUI())
            {
                // Before any setArgs call, the picker returns the enum's default value.
                Assert.Equal(default(MESHGENSTEP), picker.getArgs());
                picker.setArgs(MESHGENSTEP.LINEAR);
                Assert.Equal(MESHGENSTEP.LINEAR, picker.getArgs());
            }
        }
    }
}
