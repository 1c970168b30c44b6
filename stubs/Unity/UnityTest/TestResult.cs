// Stand-in for Unity Test Tools' UnityTest.TestResult: only named as a type by ITestRunnerCallback, so it is empty.
namespace UnityTest
{
	public class TestResult
	{
	}
}
