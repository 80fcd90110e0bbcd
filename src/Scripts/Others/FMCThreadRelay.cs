/*
 * Background data-caching threads are tracked here and their completion is handed back to Unity's
 * main thread. Callers enlist a thread with a finish action. A single monitor thread starts any
 * enlisted thread that has not started yet, and when it sees a thread stopped it queues that
 * thread's action. Update drains that queue on the main thread. Separate static flags record which
 * of the four caching jobs have reported completion, and all of this state is shared across
 * threads.
 */
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class FMCThreadRelay : MonoBehaviour
{
    // these flags are used to relay the state of the plane data cashing threads.
    // when the data cashing threads finished writing into the singleton, the flags are set to true.
    static bool THREADFLAG_APT_CACHING_COMPLETE = false;
    static bool THREADFLAG_RWY_CACHING_COMPLETE = false;
    static bool THREADFLAG_NAVAID_CACHING_COMPLETE = false;
    static bool THREADFLAG_FREQ_CACHING_COMPLETE = false;

    /// <summary>
    /// Maps each enlisted thread to the action to run once it stops. It is read and written by both
    /// callers and the monitor, so each access to it takes a lock on the dictionary itself.
    /// </summary>
    static Dictionary<Thread, System.Action> _enlistedThreads = new Dictionary<Thread, System.Action>();
    static Thread _monitoringThread = null;
    static bool _monitoring = false; // set and cleared under the lock on _enlistedThreads, so that one monitor at most runs
    public static void FlagAirportCachingComplete(bool x)
    {
        THREADFLAG_APT_CACHING_COMPLETE = x;
    }
    public static void FlagRunwayCachingComplete(bool x)
    {
        THREADFLAG_RWY_CACHING_COMPLETE = x;
    }
    public static void FlagNavaidCachingComplete(bool x)
    {
        THREADFLAG_NAVAID_CACHING_COMPLETE = x;
    }
    public static void FlagFrequenciesCachingComplete(bool x)
    {
        THREADFLAG_FREQ_CACHING_COMPLETE = x;
    }

    public static void ResetAllCachingStates()
    {
        FlagAllCachingStatesAs(false);
    }
    public static void FlagAllCachingStatesAs(bool x)
    {
        FlagAirportCachingComplete(x);
        FlagRunwayCachingComplete(x);
        FlagNavaidCachingComplete(x);
        FlagFrequenciesCachingComplete(x);
    }

    /// <summary>
    /// Data types other than the four cached ones fall through to false.
    /// </summary>
    public static bool GetCachingState(FMCInputProcessor.FMCDataType data)
    {
        switch (data) 
        {
            case FMCInputProcessor.FMCDataType.Airport:
                return THREADFLAG_APT_CACHING_COMPLETE;
            case FMCInputProcessor.FMCDataType.Runway:
                return THREADFLAG_RWY_CACHING_COMPLETE;
            case FMCInputProcessor.FMCDataType.NavAid:
                return THREADFLAG_NAVAID_CACHING_COMPLETE; 
            case FMCInputProcessor.FMCDataType.Frequency:
                return THREADFLAG_FREQ_CACHING_COMPLETE; 

        }
        return false;
    }


    /// <summary>
    /// True only once all four flags are set; one unfinished job keeps it false.
    /// </summary>
    public static bool GetAllCachingComplete()
    {
        return THREADFLAG_APT_CACHING_COMPLETE && THREADFLAG_RWY_CACHING_COMPLETE && THREADFLAG_NAVAID_CACHING_COMPLETE && THREADFLAG_FREQ_CACHING_COMPLETE;
    }

    public static void EnlistAndStartThread(Thread _thread, System.Action _finishAction)
    {
        if (_thread == null) return;
        // Dictionary.Add throws if the same thread is enlisted twice. The thread is not started
        // here: the monitor starts it when it finds it unstarted.
        lock (_enlistedThreads) _enlistedThreads.Add(_thread, _finishAction);
        Debug.Log("Enlisted thread " + _thread.Name + " with the finishing action: " + _finishAction.ToString() + "()");

        // Adding the entry before this check closes a gap with a monitor that is about to exit.
        // Either that monitor sees the entry and keeps running, or it has already cleared
        // _monitoring and a new monitor is started.
        StartMonitorIfNone();
    }

    // a monitor stays until it finds the list empty under the same lock, so one monitor at most runs.
    static void StartMonitorIfNone()
    {
        lock (_enlistedThreads)
        if (!_monitoring)
        {
            _monitoring = true;
            _monitoringThread = new Thread(MonitorEnlistedThreads);
            _monitoringThread.Start();
        }
    }

    static bool _Debug = false;
    static string _cleanedThreadName = "";
    /// <summary>
    /// Filled by the monitor thread and drained by Update, so finish actions run on the main
    /// thread, where Unity objects may be touched.
    /// </summary>
    static List<System.Action> _pendingActions_mainThread = new List<System.Action>(0);
    /// <summary>
    /// Runs at most one queued action per call, the oldest first. With three threads finishing
    /// together, their actions run over three frames.
    /// </summary>
    static void LaunchFinishedActionsIfAny()
    {
        lock (_pendingActions_mainThread)
        {
            if (_pendingActions_mainThread.Count == 0) return;
            if (_pendingActions_mainThread[0] != null)
            {
                _pendingActions_mainThread[0].Invoke();
                _pendingActions_mainThread.RemoveAt(0);
                _pendingActions_mainThread.TrimExcess();
                Debug.Log("Launched action from main thread.");
            }
        }
    }

    void Awake()
    {
        ResetAllCachingStates();

        // With nothing enlisted, this monitor finds the dictionary empty on its first pass and
        // exits at once, clearing _monitoring.
        StartMonitorIfNone();
    }

    void Start()
    {
    }

    void Update()
    {

        // Set by the monitor after each pass, so these logs show at most once per frame.
        if (_Debug == true)
        {

            if (_monitoringThread.ThreadState == ThreadState.Running)
            {
                Debug.Log("Monitoring thread running...");
            }
            if (_cleanedThreadName != "")
            {
                Debug.Log("Cleaned thread: " + _cleanedThreadName);
                _cleanedThreadName = "";
            }
            _Debug = false;
        }

        LaunchFinishedActionsIfAny();

    }

    protected static void MonitorEnlistedThreads()
    {
        Debug.Log("Started monitor thread...");
        while (true)
        {
            // The empty check and clearing _monitoring share one lock with StartMonitorIfNone, so
            // no entry can be left without a running monitor.
            lock (_enlistedThreads) if (_enlistedThreads.Count == 0) { _monitoring = false; break; }
            // copy
            Dictionary<Thread, System.Action> enlistedCopy = new Dictionary<Thread, System.Action>();
            List<KeyValuePair<Thread, System.Action>> processedThreads = new List<KeyValuePair<Thread, System.Action>>();

            // The copy lets thread states be read and threads started without holding the lock
            // that EnlistAndStartThread needs.
            lock (_enlistedThreads)
            foreach (KeyValuePair<Thread, System.Action> ethread in _enlistedThreads)
            {
                enlistedCopy.Add(ethread.Key, ethread.Value);
            }

            foreach (KeyValuePair<Thread, System.Action> ethread in enlistedCopy)
            {
                Thread _thread = ethread.Key;
                System.Action _action = ethread.Value;

                switch (_thread.ThreadState)
                {
                    case ThreadState.Stopped:
                        lock (_pendingActions_mainThread) _pendingActions_mainThread.Add(_action);                       
                        processedThreads.Add(ethread);
                        Debug.Log("Thread [" + ethread.Key.Name + "] has concluded, finish action has been queued.");
                        break;
                    // An aborted thread is dropped and its finish action is never queued.
                    case ThreadState.Aborted:
                        Debug.Log("A monitored thread has been found as aborted, removing the thread with no finished-action call...");                        
                        processedThreads.Add(ethread);
                        break;
                    case ThreadState.Unstarted:
                        Debug.Log("A monitored thread has been found as unstarted, started the thread...");
                        _thread.Start();
                        break;
                    default:
                        break;
                }
            }

            // Removal happens after the pass over the copy, so the live dictionary is not changed
            // while it is being read.
            for (int i = 0; i < processedThreads.Count; i++)
            {
                KeyValuePair<Thread, System.Action> thread = processedThreads[i];

                lock (_enlistedThreads)
                if (_enlistedThreads.ContainsKey(thread.Key))
                {
                    _enlistedThreads.Remove(thread.Key);
                    _cleanedThreadName = thread.Key.Name;
                }

            }
            _Debug = true;
        }
        Debug.Log("Monitor thread finished.");
    }
}
