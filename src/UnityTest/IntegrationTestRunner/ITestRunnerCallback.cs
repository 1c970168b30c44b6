/*
 * Declares the callbacks an integration test runner reports through: run start and finish, each
 * test's start and finish, and interruption with unrun tests.
 */
namespace UnityTest.IntegrationTestRunner {
public interface ITestRunnerCallback
{
	void RunStarted (string platform, System.Collections.Generic.List<TestResult> testsToRun);
	void RunFinished (System.Collections.Generic.List<TestResult> testResults);
	void TestStarted (TestResult test);
	void TestFinished (TestResult test);
	void TestRunInterrupted (System.Collections.Generic.List<TestResult> testsNotRun);
}
}
