/*
 * Checks AccountInfoViewModel, whose validators and IsValid follow each property set and raise
 * PropertyChanged. Also checks LocalShareItem, which asks an IShareUrlDataRetriever for a
 * presenter item's link and takes the answer from the retriever's ShareUrlRetrieved event. Each
 * answer carries the reference it is for. The item's status moves from Content_Retrieving to Ready
 * or Error, and back to Empty when its item is cleared.
 */
using System;
using System.Collections.Generic;
using Moq;
using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Publisher;
using Renmevik.ViewModel.Publisher.Resources;
using Xunit;

namespace Renmevik.Tests
{
    /// <summary>
    /// 041 (Renmevik.ViewModel.Publisher) without PresentationCore: the sign-up form that
    /// AccountManagerViewModel sends, and the share item that gets a presenter item's link.
    /// AccountManagerViewModel, PublishingJobViewModel and ShareViewModel derive from 043's
    /// ViewModelBase and do not load under Mono.
    /// </summary>
    public class ViewModelPublisherTests
    {
        [Fact]
        public void AccountInfo_IsValidOnlyWithAGoodEmailAndPassword_BothConfirmed_AndTheTermsAgreed()
        {
            var form = new AccountInfoViewModel();
            var raised = new List<string>();
            // Collects every raised property name so that the IsValid changes can be counted.
            form.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            form.Email = "joe@example";
            // This address gets exactly one violation, the syntax string, and the next line checks
            // that string's resource text.
            Assert.Equal(new[] { PublisherViewModelStrings.IDS_ACCOUNT_EMAILBADSYNTAX }, form.EmailValidator.Violations);
            Assert.Equal("The email address is not valid.", form.EmailValidator.Violations[0]);
            form.Email = "joe@example.org";
            form.ConfirmEmail = "joe@example.org";
            // With everything confirmed and the terms agreed, the five-character password still
            // fails its validator; the six-character one below passes.
            form.Password = "12345";
            form.ConfirmPassword = "12345";
            form.AgreeToTerms = true;
            Assert.False(form.IsValid);
            Assert.False(form.PasswordValidator.IsValid);

            form.Password = "123456";
            // The new password no longer matches its confirmation.
            Assert.False(form.IsValid);
            form.ConfirmPassword = "123456";
            Assert.True(form.IsValid);
            // Across all these sets IsValid was raised once, when it turned true.
            Assert.Equal(1, raised.FindAll(p => p == "IsValid").Count);

            form.AgreeToTerms = false;
            Assert.False(form.IsValid);
        }

        [Fact]
        public void LocalShareItem_GetsTheLinkOfItsItem_AndIgnoresAnswersForOtherItems()
        {
            var sessionManager = new Mock<ISessionManager>().Object;
            var retriever = new Mock<IShareUrlDataRetriever>();
            var reference = new DCPReference(3, 4, 5);
            var item = new Mock<IPresenterItem>();
            item.SetupGet(i => i.ContentReference).Returns(reference);
            var share = new LocalShareItem(sessionManager, retriever.Object);
            var raised = new List<string>();
            // Each entry pairs the property name with the status at the moment the event was
            // raised.
            share.PropertyChanged += (s, e) => raised.Add(e.PropertyName + "=" + share.Status);

            share.PresenterItem = item.Object;
            // Setting the item sends one request, with the given session manager and the item's
            // reference.
            retriever.Verify(r => r.RetrieveShareUrl(sessionManager, reference), Times.Once());
            Assert.Equal(State.Content_Retrieving, share.Status);

            // An answer for (3, 4, 6) belongs to another item and leaves this one unable to share.
            retriever.Raise(r => r.ShareUrlRetrieved += null, new DCPReference(3, 4, 6), new GetSharedUrlResult { OperationStatus = GetSharedUrlOperationStatusEnum.Ok, SharedUrl = "other" });
            Assert.False(share.CanShare);

            retriever.Raise(r => r.ShareUrlRetrieved += null, new DCPReference(3, 4, 5), new GetSharedUrlResult { OperationStatus = GetSharedUrlOperationStatusEnum.Ok, SharedUrl = "http://share/5" });
            Assert.True(share.CanShare);
            Assert.Equal("http://share/5", share.ShareCode);
            // Ready comes before the link, so a listener of ShareCode finds the item ready.
            Assert.Equal("ShareCode=Ready", raised[raised.Count - 1]);

            // Clearing the item drops both the status and the link.
            share.PresenterItem = null;
            Assert.Equal(State.Empty, share.Status);
            Assert.Null(share.ShareCode);
        }

        [Fact]
        public void LocalShareItem_WithoutRights_CannotShare()
        {
            var retriever = new Mock<IShareUrlDataRetriever>();
            var item = new Mock<IPresenterItem>();
            item.SetupGet(i => i.ContentReference).Returns(new DCPReference(3, 4, 5));
            var share = new LocalShareItem(new Mock<ISessionManager>().Object, retriever.Object) { PresenterItem = item.Object };

            // A token without rights ends in Error, with no link.
            retriever.Raise(r => r.ShareUrlRetrieved += null, new DCPReference(3, 4, 5), new GetSharedUrlResult { OperationStatus = GetSharedUrlOperationStatusEnum.SecurityTokenHasNotRights });

            Assert.Equal(State.Error, share.Status);
            Assert.False(share.CanShare);
            Assert.Null(share.ShareCode);
        }
    }
}
