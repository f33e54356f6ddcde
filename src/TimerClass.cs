using System;
using System.Threading;
using System.Timers;

namespace MultiChannelAnemomaster
{
    internal class TimerClass
    {
        public event ElapsedEventHandler Elapsed;

        private System.Timers.Timer timer;
        private long lastTime;
        public bool AutoReset;
        public double Interval;

        public TimerClass()
        {
            timer = new System.Timers.Timer();
            timer.AutoReset = true;
            timer.Interval = 1;
            timer.Elapsed += (o, e) =>
            {
                // The inner timer ticks about every millisecond, and this test decides when a real
                // tick is due. Its ticks can overlap, so the test and the update are taken together.
                lock (timer)
                if (DateTime.Now.Ticks / 10000 - lastTime >= Interval)
                {
                    // Handlers run on the thread pool, so a slow one can overlap the next.
                    ThreadPool.QueueUserWorkItem((state) => Elapsed(o, e));
                    //↑小数点があるとずれるので条件式を立てて必ずリセットするように作成していました
                    lastTime += (long)Interval;
                    if (!AutoReset) { timer.Stop(); }
                    //Intervalの時間毎に呼び出したいので、Intervalの時間文、ここを通ってしまう
                    //それを避けるために呼ばれた時間を取得する必要がある。
                }
            };
        }

        public TimerClass(double interval) : this()
        {
            this.Interval = interval;
        }

        public void Start()
        {
            lastTime = DateTime.Now.Ticks / 10000;
            timer.Start();
        }

        public void Stop()
        {
            timer.Stop();
        }
    }
}
