namespace torneTec.BusNavigator.BusNavigatorCommonTypes.Services.ProgressbarService
{
    /// <summary>
    /// Shows the progress of a long operation.
    /// </summary>
    public interface IProgressBarService
    {
        IProgress Start(int maximum, string description);

        void Stop(IProgress progress);
    }

    /// <summary>
    /// One running progress.
    /// </summary>
    public interface IProgress
    {
        string Description { get; set; }

        void Step(int value);

        void Finished();
    }
}
