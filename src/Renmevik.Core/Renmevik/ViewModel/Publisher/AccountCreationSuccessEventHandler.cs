/*
 * Delegate type of the AccountCreated event, carrying the new account's details.
 */
namespace Renmevik.ViewModel.Publisher
{
    public delegate void AccountCreationSuccessEventHandler(object sender, AccountCreationSuccessEventArgs e);
}
