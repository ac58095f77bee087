/*
 * Checks three parts of the presenter layer without loading WPF: DataValidator's rules for lists
 * of typed e-mail addresses and the comma-joined form it normalizes them to,
 * FilterListViewModel.AddUnique when filters share a name, and the two mail intro format strings.
 * The tests share no state and can run in any order.
 */
using Moq;
using Renmevik.Common;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Presenter.Resources;
using Xunit;

namespace Renmevik.Tests
{
    /// <summary>
    /// 039: the recipients typed in the share panel (DataValidator), the mail intro it sends, and the filter list that keeps
    /// filters of the same name. The share, keyword-tree and filter-set view models derive from
    /// ViewModelBase and need PresentationCore, which Mono lacks.
    /// </summary>
    public class ViewModelPresenterTests
    {
        /// <summary>
        /// Each row gives the typed text, whether at least one address is required, and the
        /// expected verdict. Empty text passes only when no address is required; whitespace alone
        /// fails when one is. Semicolons, commas and tabs all separate addresses, and one bad entry
        /// (such as "analyst" without a domain) rejects the whole list.
        /// </summary>
        [Theory]
        [InlineData("", false, true)]
        [InlineData("  ", true, false)]
        [InlineData("coach@club.org", true, true)]
        [InlineData("coach@club.org; analyst@club.org,\tboard@club.org", true, true)]
        [InlineData("coach@club.org, analyst", true, false)]
        [InlineData("coach@@club.org", false, false)]
        [InlineData("coach@club", false, false)]
        public void EmailAddressList_IsValidOnlyWhenEveryAddressIs(string typed, bool mustHaveOneAddress, bool expected)
        {
            Assert.Equal(expected, DataValidator.IsValidEmailAddressList(typed, mustHaveOneAddress));
        }

        [Fact]
        public void EmailAddressList_IsNormalizedWithCommas()
        {
            // Spaces around addresses and a semicolon separator come back as a plain comma-joined
            // list.
            Assert.Equal("coach@club.org,board@club.org", DataValidator.GetNormalizedValidEmailAddressString(" coach@club.org ;board@club.org ", false));
            // Empty input gives an empty string, while invalid input gives null (next line), so a
            // caller can tell "nothing typed" from "something wrong typed".
            Assert.Equal(string.Empty, DataValidator.GetNormalizedValidEmailAddressString("", false));
            Assert.Null(DataValidator.GetNormalizedValidEmailAddressString("coach", false));
            Assert.True(DataValidator.IsValidEmailAddress(" sender@mail.com "));
            Assert.False(DataValidator.IsValidEmailAddress(null));
        }

        [Fact]
        public void FilterList_AddUnique_KeepsAThirdFilterOfTheSameName()
        {
            var list = new FilterListViewModel();
            // Each pass builds a separate mock whose Name is "Goal", so the three objects differ
            // by reference but share a name; a count of 3 shows AddUnique does not drop them by
            // name.
            for (int i = 0; i < 3; i++)
            {
                var filter = new Mock<IFilterViewModel>();
                filter.SetupGet(f => f.Name).Returns("Goal");
                list.AddUnique(filter.Object);
            }
            Assert.Equal(3, list.Count);
        }

        [Fact]
        public void MailMessageIntro_FormatsWithTheSenderAlone()
        {
            // EndsWith fixes only that the single sender argument lands at the end of the text, so
            // the wording before it can change without breaking this.
            Assert.EndsWith("Coach Smith", PresenterCommonViewModelStrings.IDS_MailMessageIntroFormat("Coach Smith"));
            Assert.EndsWith("Coach Smith", PresenterCommonViewModelStrings.IDS_MailMessageIntroMultiContentFormat("Coach Smith"));
        }
    }
}
