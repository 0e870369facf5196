/*
 * Tracks the progresses of long operations while they run. Start creates a Progress tied to this
 * service, adds it to Running and returns it. Each Step writes a line to Output when one is set.
 * Finished, which Stop also calls, takes the progress out of Running again.
 */
namespace torneTec.BusNavigator.BusNavigatorCommonTypes.Services.ProgressbarService
{
    /// <summary>
    /// Keeps the progresses that run and writes their steps to <see cref="Output"/>, when one is set.
    /// </summary>
    public class ProgressBarService : IProgressBarService
    {
        public TextWriter Output { get; set; }

        public List<IProgress> Running { get; } = [];

        public IProgress Start(int maximum, string description)
        {
            var progress = new Progress(this, maximum) { Description = description };
            Running.Add(progress);
            return progress;
        }

        public void Stop(IProgress progress)
        {
            progress.Finished();
        }

        private sealed class Progress(ProgressBarService service, int maximum) : IProgress
        {
            private int value;

            public string Description { get; set; }

            public void Step(int value)
            {
                // The value is capped at the maximum: with maximum 10, Step(15) stores 10 and
                // writes "desc: 10/10".
                this.value = Math.Min(value, maximum);
                service.Output?.WriteLine($"{Description}: {this.value}/{maximum}");
            }

            public void Finished()
            {
                // List.Remove returns false when the item is already gone, so finishing twice does
                // nothing.
                service.Running.Remove(this);
            }
        }
    }
}
