/*
 * Tests the data types of the security base library. Sign-in responses and notification infos
 * round-trip through serialized strings, and admin and access rights are handled as bit flags. The
 * tests also cover licence validity, conversion and upgrade rules, channel quota and state, and
 * collection access kinds. Each test builds objects with initialisers, reads derived properties or
 * calls static converters, and shares nothing with the other tests. Expiry is triggered with end
 * dates one day before DateTime.UtcNow.
 */
using System;
using Renmevik.DCPSecurity.Base;
using Xunit;

namespace Renmevik.Tests
{
    public class DCPSecurityBaseTests
    {
        // Account: the sign-in reply goes through Base64 with the user inside; an unknown status maps to SignInFailed.
        [Fact]
        public void SignInResponseRoundTripsTheSignedInUser()
        {
            // The nested user info is rebuilt field by field, including the long channel id and
            // the licence flag.
            var response = new SignInResponse { OperationStatusAsInt = 42, AutomaticLoginId = "al",
                SignedInUserInfo = new UserInfo { AccountId = 7, UserName = "bob", PersonalChannelId = 12, HasLicense = true } };
            var back = SignInResponse.CreateFromSerializedString(response.WriteToSerializedString());
            Assert.Equal(SignInOperationStatusEnum.SignInFailed, back.OperationStatus);
            Assert.Equal(7, back.SignedInUserInfo.AccountId);
            Assert.Equal(12L, back.SignedInUserInfo.PersonalChannelId);
            Assert.True(back.SignedInUserInfo.HasLicense);
            // A null argument still gives the fixed default avatar colour string.
            Assert.Equal("#6E6E6E", AccountInfo.GetDefaultAvatarBackgroundColor(null));
            // FullEmail puts the quoted full name, with its inner double quotes turned into single
            // quotes, before the address in angle brackets.
            Assert.Equal("\"Jo 'J' Lee\" <jo@x.example>", new AccountInfo { FirstName = "Jo \"J\"", LastName = "Lee", Email = "jo@x.example" }.FullEmail);
        }

        // Notifications: a stored type name and data string give back the same info; unknown types give null.
        [Fact]
        public void NotificationInfoIsCreatedFromItsSerializedString()
        {
            var info = new LicenseTrialStartedInfo { CustomerAccountId = 3, LicenseTypeName = "Pro", PlanPrice = 9.5m };
            // The type is passed by assembly-qualified name, which lets the factory build the
            // concrete type from the data string.
            var back = NotificationInfo.CreateFromSerializedString(typeof(LicenseTrialStartedInfo).AssemblyQualifiedName, info.WriteToSerializedString());
            var trial = Assert.IsType<LicenseTrialStartedInfo>(back);
            Assert.Equal(3, trial.CustomerAccountId);
            Assert.Equal("Pro", trial.LicenseTypeName);
            // The decimal price comes back exactly, and so do the id and the type name.
            Assert.Equal(9.5m, trial.PlanPrice);

            // AccountEmailChangedInfo takes its address through the constructor, and the address
            // survives the round trip.
            var mail = new AccountEmailChangedInfo("old@x.example") { CustomerAccountId = 4 };
            var mailBack = NotificationInfo.CreateFromSerializedString(typeof(AccountEmailChangedInfo).AssemblyQualifiedName, mail.WriteToSerializedString());
            Assert.Equal("old@x.example", Assert.IsType<AccountEmailChangedInfo>(mailBack).EmailAddress);

            Assert.Null(NotificationInfo.CreateFromSerializedString("No.Such.Type", "AA=="));
            // The base NotificationInfo type resolves, yet still gives null.
            Assert.Null(NotificationInfo.CreateFromSerializedString(typeof(NotificationInfo).AssemblyQualifiedName, "AA=="));
        }

        // Admin rights: a stored long keeps only defined bits; reset clears only a right that is held.
        [Fact]
        public void AdminRightsKeepDefinedBitsAndResetOnlyHeldRights()
        {
            // Of the three set bits, the expected value keeps only two flags, CanAdminChannel and
            // CanManageLicenses.
            var rights = new AdminRights((1L << 1) | (1L << 9) | (1L << 16));
            Assert.Equal(AdminRightsEnum.CanAdminChannel | AdminRightsEnum.CanManageLicenses, rights.AdminRightsValue);
            Assert.True(rights.CanAdmin);
            // -1 has every bit set, yet yields None.
            Assert.Equal(AdminRightsEnum.None, new AdminRights(-1L).AdminRightsValue);

            // CanAdminPlatform is not held here, so resetting it leaves the value unchanged.
            rights.ResetAdminRight(AdminRightsEnum.CanAdminPlatform);
            Assert.False(rights.CanAdminPlatform);
            // Resetting Channel together with the unheld Platform leaves Channel set.
            rights.ResetAdminRight(AdminRightsEnum.CanAdminChannel | AdminRightsEnum.CanAdminPlatform);
            Assert.True(rights.CanAdminChannel);
            Assert.True(rights.HasAnyRights(AdminRightsEnum.CanAdminPlatform | AdminRightsEnum.CanAdminChannel));
            Assert.False(rights.HasAllRights(AdminRightsEnum.CanAdminPlatform | AdminRightsEnum.CanAdminChannel));
            // Only after Platform is set are both rights held, so HasAllRights turns true.
            rights.SetAdminRight(AdminRightsEnum.CanAdminPlatform);
            Assert.True(rights.HasAllRights(AdminRightsEnum.CanAdminPlatform | AdminRightsEnum.CanAdminChannel));
        }

        // Access rights: the download right read from the stored long and from the enum.
        [Fact]
        public void DownloadRightComesFromTheAccessRights()
        {
            // Bit 40 lies outside the flags compared here: AccessRightsValue leaves it out, while
            // HasDownloadRight still sees the download flag.
            var subscriber = new CollectionSubscriberInfo { AccessRightsValueAsLong = (long)(AccessRightsEnum.CanDownloadInColl | AccessRightsEnum.CanBrowseInColl) | (1L << 40) };
            Assert.True(subscriber.HasDownloadRight);
            Assert.Equal(AccessRightsEnum.CanDownloadInColl | AccessRightsEnum.CanBrowseInColl, subscriber.AccessRightsValue);
            // Browse rights alone give no download right.
            Assert.False(new CollectionSubscriberInfo { AccessRightsValueAsLong = (long)AccessRightsEnum.CanBrowseInColl }.HasDownloadRight);
            Assert.True(new LimitedCollectionAccessInfo { AccessRightsValue = AccessRightsEnum.CanDownloadInColl }.HasLimitedDownload);
        }

        // Licence: validity, refund and conversion rules.
        [Fact]
        public void LicenseRulesFollowDistributionAndValidity()
        {
            // A web licence with Setting.NULL_DATETIME as its end date has unlimited validity and
            // is refundable and convertible.
            var web = new LicenseInfo { Distribution = LicenseInfo.DistributionEnum.Web, DisplayedEndDate = Setting.NULL_DATETIME };
            Assert.True(web.HasUnlimitedValidity);
            Assert.True(web.IsRefundable);
            Assert.True(web.IsConvertibleToBackOffice);
            // An end date one day in the past makes the licence expired and stops it being
            // refundable.
            web.DisplayedEndDate = DateTime.UtcNow.AddDays(-1);
            Assert.True(web.HasExpired);
            Assert.False(web.IsRefundable);

            // A Google in-app licence cannot be converted to back office.
            var inApp = new LicenseInfo { Distribution = LicenseInfo.DistributionEnum.GoogleInApp, AutoRenew = true };
            Assert.False(inApp.IsConvertibleToBackOffice);
        }

        // Licence converters: names to enums and back; unknown text falls to the safe value.
        [Fact]
        public void LicenseConvertersMapNamesAndFallBack()
        {
            Assert.Equal(LicenseInfo.DistributionEnum.AppleInApp, LicenseInfo.GetDistributionEnumFromString("AppleInApp"));
            // Unknown distribution text gives Undefined, and null status text below also gives
            // Undefined.
            Assert.Equal(LicenseInfo.DistributionEnum.Undefined, LicenseInfo.GetDistributionEnumFromString("Shop"));
            Assert.Equal("Deleted", LicenseInfo.GetLicenseStatusStringFromEnum(LicenseInfo.LicenseStatusEnum.Deleted));
            Assert.Equal(LicenseInfo.LicenseStatusEnum.Undefined, LicenseInfo.GetLicenseStatusEnumFromString(null));
            // Unknown type status text gives Terminated, and even "active" in lower case gives
            // Terminated for a sport.
            Assert.Equal(LicenseTypeInfo.LicenseTypeStatusEnum.Terminated, LicenseTypeInfo.GetLicenseTypeStatusEnumFromString("gone"));
            Assert.Equal(LicenseSportInfo.LicenseSportStatusEnum.Terminated, LicenseSportInfo.GetLicenseSportStatusEnumFromString("active"));
        }

        // Licence upgrades: the branches of GetUpgradeType.
        [Fact]
        public void UpgradeTypeFollowsSportDistributionAndExpiry()
        {
            // Builds an active sport licence from a type id, a sport name and the type's
            // online-change flag.
            Func<int, string, bool, LicenseSportInfo> sport = (id, name, online) => new LicenseSportInfo { Sport = name,
                LicenseSportStatus = LicenseSportInfo.LicenseSportStatusEnum.Active,
                LicenseType = new LicenseTypeInfo { LicenseTypeId = id, Name = "T" + id, CanChangeOnline = online, LicenseTypeStatus = LicenseTypeInfo.LicenseTypeStatusEnum.Active } };
            var web = LicenseInfo.DistributionEnum.Web;
            var backOffice = LicenseInfo.DistributionEnum.BackOffice;
            // The same type and sport give NoChange.
            Assert.Equal(LicenseSportInfo.UpgradeTypeEnum.NoChange, LicenseSportInfo.GetUpgradeType(sport(1, "ski", true), sport(1, "ski", true), web, web, false));
            // With a different type, a null sport counts as an up or downgrade, while the other
            // sport name golf is NotAllowed.
            Assert.Equal(LicenseSportInfo.UpgradeTypeEnum.UpOrDownGrade, LicenseSportInfo.GetUpgradeType(sport(1, "ski", true), sport(2, null, true), web, web, false));
            Assert.Equal(LicenseSportInfo.UpgradeTypeEnum.NotAllowed, LicenseSportInfo.GetUpgradeType(sport(1, "ski", true), sport(2, "golf", true), web, web, false));
            // Between web licences, a current type that cannot change online blocks the change,
            // while back office on both sides allows the same types.
            Assert.Equal(LicenseSportInfo.UpgradeTypeEnum.NotAllowed, LicenseSportInfo.GetUpgradeType(sport(1, "ski", false), sport(2, "ski", true), web, web, false));
            Assert.Equal(LicenseSportInfo.UpgradeTypeEnum.UpOrDownGrade, LicenseSportInfo.GetUpgradeType(sport(1, "ski", false), sport(2, "ski", false), backOffice, backOffice, false));
            // From back office to web the change is NotAllowed unless the last argument is true.
            Assert.Equal(LicenseSportInfo.UpgradeTypeEnum.NotAllowed, LicenseSportInfo.GetUpgradeType(sport(1, "ski", true), sport(2, "ski", true), backOffice, web, false));
            Assert.Equal(LicenseSportInfo.UpgradeTypeEnum.UpOrDownGrade, LicenseSportInfo.GetUpgradeType(sport(1, "ski", true), sport(2, "ski", true), backOffice, web, true));
        }

        // Channel: quota, state priority and type of an administered channel; the status maps to an upload status.
        [Fact]
        public void ChannelStateQuotaAndType()
        {
            // The maximum is 4 MB, and 1835008 bytes is 1.75 MB.
            var channel = new ChannelAdminInfo { ChannelType = ChannelTypeEnum.Licenses, IsActivated = true, EndDate = Setting.NULL_DATETIME,
                MaximalQuotaInByte = 4 * 1024 * 1024, CurrentQuotaInByte = 1835008, AdminRightsValue = AdminRightsEnum.CanAdminChannel };
            Assert.Equal(2L, channel.CurrentQuotaInMB); // 1.75 MB rounds up
            // 1.75 / 4 is 43.75 percent, which comes out as 44.
            Assert.Equal(44, channel.CurrentQuotaInPercent);
            Assert.Equal(ChannelStatusStateEnum.ChannelIsOk, channel.ChannelStatusState);
            Assert.True(channel.IsLicensesChannel);
            // IsLicensesChannel is true, while GetChannelType gives Undefined here.
            Assert.Equal(ChannelTypeEnum.Undefined, channel.GetChannelType());
            Assert.True(channel.CanAdminChannel);

            channel.EndDate = DateTime.UtcNow.AddDays(-1);
            channel.IsActivated = false;
            // When the channel is both inactive and expired, the maintenance lock is reported.
            // Once it is activated again, the expiry shows, and the admin right no longer counts.
            Assert.Equal(ChannelStatusStateEnum.ChannelTemporaryLockedForMaintenance, channel.ChannelStatusState);
            channel.IsActivated = true;
            Assert.Equal(ChannelStatusStateEnum.ChannelValidityHasExpired, channel.ChannelStatusState);
            Assert.False(channel.CanAdminChannel);

            var status = new ChannelStatus { State = ChannelStatusStateEnum.QuotaHasBeenReached, ChannelType = ChannelTypeEnum.Premium, MaximalQuotaInMB = 100, CurrentQuotaInMB = 150 };
            // 150 of 100 MB caps the percentage at 100.
            Assert.Equal(100, status.CurrentQuotaInPercent);
            // The upload status carries over the state and the premium type. With no end date set,
            // it reports unlimited validity.
            var upload = status.GetChannelUploadStatus();
            Assert.Equal(ChannelUploadStatusStateEnum.QuotaHasBeenReached, upload.State);
            Assert.True(upload.IsPremiumChannel);
            Assert.True(upload.HasUnlimitedValidity);
        }

        // Collection: a member's access kind, in its precedence order, and the deletion rule of a subscriber.
        [Fact]
        public void CollectionAccessTypeAndSubscriberDeletion()
        {
            var access = new CollectionAccessInfoSearchedByMember { IsFinalized = true, HasMemberAccount = true, IsPersonal = true };
            // Finalized with a member account and personal gives Personal, and IsCreatedByUser
            // takes precedence, read here through the base type.
            Assert.Equal(CollectionAccessInfo.TypeEnum.Personal, access.Type);
            access.IsCreatedByUser = true;
            Assert.Equal(CollectionAccessInfo.TypeEnum.ByUser, ((CollectionAccessInfo)access).Type);
            // Finalized alone gives IndividualPending, while created by the user but not finalized
            // gives Undefined.
            Assert.Equal(CollectionAccessInfo.TypeEnum.IndividualPending, new CollectionAccessInfoSearchedByMember { IsFinalized = true }.Type);
            Assert.Equal(CollectionAccessInfo.TypeEnum.Undefined, new CollectionAccessInfoSearchedByMember { IsCreatedByUser = true }.Type);

            // A fee-based, finalized subscriber with no end date cannot be deleted, but once its
            // end date has passed it can.
            var paid = new CollectionSubscriberInfo { IsFeeBased = true, IsFinalized = true, EndDate = Setting.NULL_DATETIME };
            Assert.False(paid.CanBeDeleted);
            paid.EndDate = DateTime.UtcNow.AddDays(-1);
            Assert.True(paid.CanBeDeleted);
        }
    }
}
