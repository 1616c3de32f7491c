using System.ComponentModel;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using TorvoDor.Models;
using TorvoDor.ViewModels;

namespace TorvoDor.Views;

/// <summary>
/// The panel under the bar: the current question with its topic and justification, the plan's
/// topics, and the streamed answer. It follows the bar, hides with it, and hides while dismissed.
/// </summary>
public sealed partial class ResponsePanelWindow : Window
{
    public InterviewViewModel InterviewVM => App.InterviewVM;
    public CompletionViewModel CompletionVM => App.CompletionVM;

    private bool _closed;
    /// <summary>
    /// Starts true, so the panel shows before the bar first reports its visibility.
    /// </summary>
    private bool _barVisible = true;

    public ResponsePanelWindow()
    {
        InitializeComponent();
        // Only an overlapped presenter has these settings. The panel stays above other windows,
        // keeps its border and has no title bar.
        if (AppWindow.Presenter is OverlappedPresenter presenter)
        {
            presenter.IsAlwaysOnTop = true;
            presenter.IsMaximizable = false;
            presenter.SetBorderAndTitleBar(true, false);
        }

        // The view models and App raise these from any thread, so each one is queued onto this
        // window's dispatcher. The handlers are kept in locals so that Closed can remove the same
        // instances.
        PropertyChangedEventHandler refresh = (_, _) => DispatcherQueue.TryEnqueue(Refresh);
        InterviewVM.PropertyChanged += refresh;
        CompletionVM.PropertyChanged += refresh;
        App.SettingsVM.PropertyChanged += refresh;
        System.Collections.Specialized.NotifyCollectionChangedEventHandler questionsChanged = (_, _) => DispatcherQueue.TryEnqueue(Refresh);
        InterviewVM.Questions.CollectionChanged += questionsChanged;
        Action<int, int, int, int> follow = (x, y, w, h) => DispatcherQueue.TryEnqueue(() => FollowBar(x, y, w, h));
        Action<bool> barVisibility = visible => DispatcherQueue.TryEnqueue(() => { _barVisible = visible; ApplyVisibility(); });
        Action panelVisibility = () => DispatcherQueue.TryEnqueue(ApplyVisibility);
        App.OverlayBarPositionChanged += follow;
        App.OverlayBarVisibilityChanged += barVisibility;
        App.PanelVisibilityChanged += panelVisibility;
        // _closed is set first, so a callback already queued before the unsubscribe returns early
        // in Refresh, FollowBar or ApplyVisibility. Removing the handlers also lets App's static
        // events release the window.
        Closed += (_, _) =>
        {
            _closed = true;
            InterviewVM.PropertyChanged -= refresh;
            CompletionVM.PropertyChanged -= refresh;
            App.SettingsVM.PropertyChanged -= refresh;
            InterviewVM.Questions.CollectionChanged -= questionsChanged;
            App.OverlayBarPositionChanged -= follow;
            App.OverlayBarVisibilityChanged -= barVisibility;
            App.PanelVisibilityChanged -= panelVisibility;
        };
        // Brings the bindings up to the state the view models hold at construction.
        Refresh();
    }

    /// <summary>
    /// False once closed, hidden or dismissed.
    /// </summary>
    public bool IsPanelVisible() => !_closed && AppWindow.IsVisible;

    /// <summary>
    /// An index at or past the end gives no question. This includes any index into an empty list.
    /// </summary>
    private InterviewQuestion? ActiveQuestion =>
        InterviewVM.ActiveQuestionIndex < InterviewVM.Questions.Count ? InterviewVM.Questions[InterviewVM.ActiveQuestionIndex] : null;
    private InterviewPlanTopic? ActivePlanTopic =>
        InterviewVM.ActivePlanTopicIndex < InterviewVM.InterviewPlan.Count ? InterviewVM.InterviewPlan[InterviewVM.ActivePlanTopicIndex] : null;
    /// <summary>
    /// A new answer is loading while the previous one still shows. The panel then dims it to 0.6
    /// opacity and shows the updating mark.
    /// </summary>
    private bool IsUpdating => CompletionVM.IsLoading && CompletionVM.HasResponse;

    public Visibility ManualSendVisibility => Show(InterviewVM.ManualModeActive && InterviewVM.Status == InterviewStatus.Listening);
    public string CurrentTopic => ActiveQuestion?.DisplayTopic ?? "";
    public string CurrentQuestion => ActiveQuestion?.DisplayQuestion ?? "";
    public string CurrentJustification => ActiveQuestion?.DisplayJustification ?? "";
    /// <summary>
    /// One-based: index 0 of 3 questions reads "1 / 3".
    /// </summary>
    public string QuestionCounter => $"{InterviewVM.ActiveQuestionIndex + 1} / {InterviewVM.Questions.Count}";
    public bool CanGoPrev => InterviewVM.ActiveQuestionIndex > 0;
    /// <summary>
    /// False on the last question, and also with no questions, because 0 &lt; -1 is false.
    /// </summary>
    public bool CanGoNext => InterviewVM.ActiveQuestionIndex < InterviewVM.Questions.Count - 1;
    public string CurrentPlanTopicName => ActivePlanTopic?.Name ?? "";
    public string PlanTopicCounter => $"{InterviewVM.ActivePlanTopicIndex + 1} / {InterviewVM.InterviewPlan.Count}";
    public bool CanGoPrevTopic => InterviewVM.ActivePlanTopicIndex > 0;
    public bool CanGoNextTopic => InterviewVM.ActivePlanTopicIndex < InterviewVM.InterviewPlan.Count - 1;
    public Visibility HasQuestionsVisibility => Show(ActiveQuestion != null);
    public Visibility HasJustificationVisibility => Show(!string.IsNullOrEmpty(CurrentJustification));
    public Visibility PlanHeaderVisibility => Show(ActivePlanTopic != null);
    public Visibility PlanQuestionsVisibility => Show(ActivePlanTopic?.Questions.Count > 0);
    public Visibility PlanNavVisibility => Show(InterviewVM.InterviewPlan.Count > 1);
    public Visibility PlanCounterVisibility => Show(InterviewVM.InterviewPlan.Count > 1);
    /// <summary>
    /// The placeholder needs Listening and the empty state needs any other status. With no response
    /// and nothing loading, exactly one of them shows.
    /// </summary>
    public Visibility TranscriptPlaceholderVisibility =>
        Show(InterviewVM.Status == InterviewStatus.Listening && !CompletionVM.HasResponse && !CompletionVM.IsLoading);
    /// <summary>
    /// Only before the first text arrives. After that, UpdatingVisibility takes over.
    /// </summary>
    public Visibility LoadingVisibility => Show(CompletionVM.IsLoading && !CompletionVM.HasResponse);
    public string LoadingText => InterviewVM.Status == InterviewStatus.Waiting ? "Starting the interview…" : "Thinking…";
    public Visibility HasResponseVisibility => Show(CompletionVM.HasResponse);
    public Visibility UpdatingVisibility => Show(IsUpdating);
    public double ResponseOpacity => IsUpdating ? 0.6 : 1.0;
    public Visibility EmptyStateVisibility =>
        Show(!CompletionVM.HasResponse && !CompletionVM.IsLoading && InterviewVM.Status != InterviewStatus.Listening);

    private static Visibility Show(bool visible) => visible ? Visibility.Visible : Visibility.Collapsed;

    private void Refresh()
    {
        if (_closed) return;
        Bindings.Update();
        // Set on every refresh. With no active topic it becomes null and the list empties.
        PlanQuestionsList.ItemsSource = ActivePlanTopic?.Questions;
        // Read again on each refresh, which SettingsVM changes also trigger.
        Root.RequestedTheme = App.WindowTheme;
        // StopInterview clears the dismissed flag without raising PanelVisibilityChanged.
        ApplyVisibility();
    }

    /// <summary>
    /// Sits just under the bar, as wide as it.
    /// </summary>
    private void FollowBar(int x, int y, int width, int height)
    {
        if (_closed) return;
        // Example: a bar at (100, 50), 600×40, puts the panel at (100, 96), 600 wide. The height
        // stays at its current value but is never under 320.
        AppWindow.MoveAndResize(new Windows.Graphics.RectInt32(x, y + height + 6, width, Math.Max(AppWindow.Size.Height, 320)));
    }

    /// <summary>
    /// Shown while the bar is visible and the panel is not dismissed.
    /// </summary>
    private void ApplyVisibility()
    {
        if (_closed) return;
        // Show(false) shows the panel without activating it, so focus stays where it was.
        if (_barVisible && !App.PanelManuallyDismissed) AppWindow.Show(false);
        else AppWindow.Hide();
    }

    private void PreviousQuestion_Click(object sender, RoutedEventArgs e) => InterviewVM.PreviousQuestion();
    private void NextQuestion_Click(object sender, RoutedEventArgs e) => InterviewVM.NextQuestion();
    private void PreviousTopic_Click(object sender, RoutedEventArgs e) => InterviewVM.PreviousPlanTopic();
    private void NextTopic_Click(object sender, RoutedEventArgs e) => InterviewVM.NextPlanTopic();
    /// <summary>
    /// async void: an exception from SendManualStop is raised on the UI context.
    /// </summary>
    private async void ManualSend_Click(object sender, RoutedEventArgs e) => await InterviewVM.SendManualStop();
}
