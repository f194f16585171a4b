/*
 * Tests the Checksum transform in two ways: through its command-line example, and rule by rule in
 * a small in-memory data flow. The private Flow class builds a source with two wide-string columns
 * and joins it to the transform. Tests pick columns with Choose and then call Run. Run validates,
 * builds a buffer from the given rows, calls PreExecute and then ProcessInput, and reads each
 * row's checksum back.
 */
using System.IO;
using System.Linq;
using Elmelio.Dts.Example;
using Elmelio.Dts.Pipeline.ChecksumTransform;
using Microsoft.SqlServer.Dts.Pipeline;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime;
using Microsoft.SqlServer.Dts.Runtime.Wrapper;
using Xunit;

namespace Elmelio.Dts.Tests
{
    public class ChecksumTransformTests
    {
        #region Job

        [Fact]
        public void Example_GivesEqualRowsEqualChecksumsAndAChangedValueAnother()
        {
            StringWriter output = new StringWriter();

            int exitCode = ChecksumCommand.Execute(new[] { "columns=Name,City", "row=Ann,Paris", "row=Ann,Paris", "row=Ann,Lyon" }, output);

            Assert.Equal(0, exitCode);
            // Keeps only the data rows, which start with the Name value and a tab. The third
            // tab-separated field (index 2) is the checksum, so rows 1 and 2 (Ann, Paris) must
            // match and row 3 (Ann, Lyon) must differ.
            string[] checksums = output.ToString().Split(new[] { '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries)
                .Where(l => l.StartsWith("Ann\t")).Select(l => l.Split('\t')[2]).ToArray();
            Assert.Equal(3, checksums.Length);
            Assert.Equal(checksums[0], checksums[1]);
            Assert.NotEqual(checksums[0], checksums[2]);
        }

        #endregion

        #region Rules

        /// <summary>
        /// Each case pairs two rows that a plain joining of values would confuse. "ab"+"c" and
        /// "a"+"bc" both read "abc", null must differ from an empty string, and a value must not
        /// hash the same in either column.
        /// </summary>
        [Theory]
        [InlineData("ab", "c", "a", "bc")]
        [InlineData(null, "x", "", "x")]
        [InlineData("x", null, null, "x")]
        public void ValueMovedAcrossColumnsOrNullForEmpty_GivesAnotherChecksum(string first1, string second1, string first2, string second2)
        {
            Flow flow = new Flow();
            flow.Choose("First", "Second");

            object[] checksums = flow.Run(new object[] { first1, second1 }, new object[] { first2, second2 });

            Assert.NotEqual(checksums[0], checksums[1]);
        }

        [Fact]
        public void ChosenColumns_AreReadInTheirOrderNotTheSources()
        {
            Flow inSourceOrder = new Flow();
            inSourceOrder.Choose("First", "Second");
            Flow reversed = new Flow();
            reversed.Choose("Second", "First");

            object[] row = { "a", "b" };

            // Reversing the chosen order on the same row must change the checksum. Reversing both
            // the order and the row's values must give the first checksum back, because the
            // transform then reads the same values in the same sequence.
            Assert.NotEqual(inSourceOrder.Run(row)[0], reversed.Run(row)[0]);
            Assert.Equal(inSourceOrder.Run(row)[0], reversed.Run(new object[] { "b", "a" })[0]);
        }

        [Fact]
        public void Validate_WithNoColumnChosen_IsBroken()
        {
            Flow flow = new Flow();

            Assert.Equal(DTSValidationStatus.VS_ISBROKEN, flow.Transform.Validate());
            // Assert.Single also proves that exactly one error was raised.
            Assert.Contains("Please select input columns.", Assert.Single(flow.DataFlow.Errors));
        }

        [Fact]
        public void ReadWriteColumn_IsRefused()
        {
            Flow flow = new Flow();

            // SetUsageType is called through the metadata's Instantiate, not on the transform
            // itself. Assert.Throws matches exactly System.Exception, not a subclass, and the next
            // assert shows the refused call added no input column.
            Assert.Throws<System.Exception>(() => flow.Component.Instantiate().SetUsageType(flow.Input.ID, flow.Input.GetVirtualInput(), flow.LineageID("First"), DTSUsageType.UT_READWRITE));
            Assert.Equal(0, flow.Input.InputColumnCollection.Count);
        }

        [Theory]
        [InlineData(DataType.DT_I1, typeof(sbyte))]
        [InlineData(DataType.DT_R4, typeof(float))]
        public void ComponentHelper_ConvertsBufferDataTypeToTheManagedTypeOfTheSameRange(DataType dataType, System.Type managedType)
        {
            // DT_I1 is a signed one-byte integer and DT_R4 a single-precision float, so each must
            // map to the managed type of the same size and sign.
            Assert.Equal(managedType, Elmelio.Dts.Pipeline.ComponentHelper.ConvertBufferDataTypeToManagedType(dataType));
        }

        #endregion

        #region Helpers

        /// <summary>
        /// A source with the string columns First and Second, joined to a Checksum transform.
        /// </summary>
        private sealed class Flow
        {
            /// <summary>
            /// The dispenser sits over an empty package-level collection, so the flow can hand out
            /// variables but has none.
            /// </summary>
            public readonly DataFlow DataFlow = new DataFlow(new VariableDispenser(new Variables("\\Package")));
            public readonly IDTSOutput100 Source;
            public readonly ChecksumTransform Transform = new ChecksumTransform();
            public readonly IDTSComponentMetaData100 Component;
            public readonly IDTSInput100 Input;

            public Flow()
            {
                Source = DataFlow.AddComponent("Source").OutputCollection.New();
                foreach (string name in new[] { "First", "Second" })
                {
                    IDTSOutputColumn100 column = Source.OutputColumnCollection.New();
                    column.Name = name;
                    column.SetDataTypeProperties(DataType.DT_WSTR, 50, 0, 0, 0);
                }
                Component = DataFlow.AddComponent(Transform);
                Transform.ProvideComponentProperties();
                // The input is read only after ProvideComponentProperties has run on the added
                // transform, and the source output is connected to it last.
                Input = Component.InputCollection[0];
                DataFlow.Connect(Source, Input);
            }

            public int LineageID(string name)
            {
                return Source.OutputColumnCollection.Cast<IDTSOutputColumn100>().Single(c => c.Name == name).LineageID;
            }

            public void Choose(params string[] names)
            {
                foreach (string name in names)
                {
                    // Each name is marked read-only on the virtual input, one call per name. The
                    // order of the names passed is the order whose effect
                    // ChosenColumns_AreReadInTheirOrderNotTheSources checks.
                    Transform.SetUsageType(Input.ID, Input.GetVirtualInput(), LineageID(name), DTSUsageType.UT_READONLY);
                }
            }

            /// <summary>
            /// Runs the rows through the transform and returns their checksums.
            /// </summary>
            public object[] Run(params object[][] rows)
            {
                // Run fails the test at once if the chosen columns do not validate, so no rule
                // test can pass on a broken setup.
                Assert.Equal(DTSValidationStatus.VS_ISVALID, Transform.Validate());
                PipelineBuffer buffer = DataFlow.CreateBuffer(Input, rows);
                Transform.PreExecute();
                Transform.ProcessInput(Input.ID, buffer);
                // Index 2 comes after the source's First and Second values in each row and is read
                // as the checksum that ProcessInput wrote.
                return buffer.Rows.Select(r => r[2]).ToArray();
            }
        }

        #endregion
    }
}
