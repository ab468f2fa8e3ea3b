using MVPClassLib.General;

namespace MVPClassLib.Views
{
    public interface IView
    {
        int KeyId { get; }
        Message errorMessage { get; set; }
        bool validateUI();
        int UserId { get; set; }
    }

    /// <summary>
    /// The master page's toolbar calls these on a content page that implements them.
    /// </summary>
    public interface IButtonEvents
    {
        bool AddButtonClicked();
        bool EditButtonClicked();
        bool DeleteButtonClicked();
        bool SaveButtonClicked();
        bool CancelButtonClicked();
    }
}
