using System.Threading;

// CpuEater.Run: Spins up 8 threads to consume CPU cycles. These CPU-bound threads are designed to take
// up most/all of the CPU available. Doesn't truly isolate threads, so a given system can have
// threads impacted. Use this when you want to simulate "noisy neighbor" performance issues
// "CpuEater.Stop": shuts down all 8 threads. Handles multiple calls gracefully
namespace ScanDemo
{
    /// <summary>
    /// Run and Stop change the priority of the calling thread, so call both from the same thread.
    /// Stop sets it to Normal, not to the earlier value.
    /// </summary>
    class CpuEater
    {
        const int NumThreads = 8;

        bool m_run = false;
        Thread[] m_threads = new Thread[NumThreads];

        public CpuEater() { } 

        public bool IsRunning => m_run;

        public void Run()
        {
            // Joins any earlier workers before their array slots are replaced; without it those
            // threads would keep spinning with no reference left to stop them.
            Stop();
            Thread.CurrentThread.Priority = ThreadPriority.Highest;
            m_run = true;
            for( int i = 0; i < m_threads.Length; ++i )
            {
                m_threads[i] = new Thread( StartThread );
                m_threads[i].Priority = ThreadPriority.AboveNormal;
                // StartThread is static, so the instance is passed as the thread argument.
                m_threads[i].Start( this );
            }
        }

        public void Stop()
        {
            // Stop is idempotent, safer for unexpected calls
            if (m_run == false) return;

            m_run = false;
            foreach( var thread in m_threads )
            {
                // Each Join returns only after that worker's loop sees m_run cleared.
                thread.Join();
            }
            Thread.CurrentThread.Priority = ThreadPriority.Normal;
        }

        static void StartThread(object thatObj)
        {
            CpuEater that = (CpuEater)thatObj;
            that.DoCpuWork();
        }

        void DoCpuWork()
        {
            double cpuWork = 0;
            while( m_run )
            {
                double x = System.Math.Sqrt( System.Math.Sqrt( new System.Random().Next() ) );
                cpuWork += x;
            }
        }
    }
}
