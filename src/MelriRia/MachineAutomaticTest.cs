/*
 * Drives an integration test. Start creates an AIPlayer that spins, and the test passes once three
 * spins have ended without a recorded failure. A failure is flagged by an unhandled exception of
 * exact type System.Exception, or by any test runner log that is neither a plain log nor a
 * warning. Once a failure is flagged, Update reports it.
 */
using UnityEngine;
using UnityTest;
using System;

namespace MelriRia
{
    public class MachineAutomaticTest : MonoBehaviour
    {
        const int TEST_TIMES = 3;
        bool _bTestFailed = false;
        AIPlayer _player = null;
        int _spinCount = 0;

        void Start()
        {
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(HandleUnhandledException);

            var runner = FindObjectOfType<TestRunner>();
            if (runner != null)
            {
                // Without a TestRunner in the scene, log messages cannot flag a failure.
                runner.onLogCallbackCalled += new TestRunner.logCallbackCalled(LogCallbackHandler);
            }

            GameObject new_AIPlayer = new GameObject("AIPlayer");
            _player = new_AIPlayer.AddComponent<AIPlayer>();
            _player.spinEnded += new AIPlayer.onSpinEnded(OnSpinEnded);
        }

        void HandleUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            if (null == args)
            {
                return;
            }

            if (null == args.ExceptionObject)
            {
                return;
            }

            // Exact type match: exceptions of derived types leave the flag unchanged.
            if (typeof(System.Exception) != args.ExceptionObject.GetType())
            {
                return;
            }

            _bTestFailed = true;
        }

        void LogCallbackHandler(string name, string stack, LogType logType)
        {
            if (LogType.Log != logType && LogType.Warning != logType)
            {
                _bTestFailed = true;
            }
        }

        void Update()
        {
            if (_bTestFailed)
            {
                // Fail is reported again on every frame while the flag stays set.
                ReportTestResult(false);
            }
        }

        void OnSpinEnded()
        {
            _spinCount++;
            // Equality rather than >= means the result is reported only once, on the third spin end.
            if (_spinCount == TEST_TIMES)
            {
                ReportTestResult(!_bTestFailed);
            }
        }

        void ReportTestResult(bool testSucceeded)
        {
            if (testSucceeded)
            {
                IntegrationTest.Pass(gameObject);
            }
            else
            {
                IntegrationTest.Fail(gameObject);
            }
        }
    }
}
