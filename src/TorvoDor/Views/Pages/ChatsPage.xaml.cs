using Microsoft.UI.Xaml.Controls;
using TorvoDor.Models;
using TorvoDor.ViewModels;

namespace TorvoDor.Views.Pages;

/// <summary>
/// Past conversations and the messages of the one selected, as the database keeps them.
/// </summary>
public sealed partial class ChatsPage : Page
{
    public ChatsViewModel ViewModel => App.ChatsVM;

    public ChatsPage()
    {
        InitializeComponent();
        // Read anew each time the page is shown, on the UI thread.
        Loaded += (_, _) => ViewModel.Refresh();
    }

    private void ConversationList_SelectionChanged(object sender, SelectionChangedEventArgs e) =>
        ViewModel.SelectedConversation = ConversationList.SelectedItem as Conversation;
}
