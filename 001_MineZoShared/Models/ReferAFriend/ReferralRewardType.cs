/*
 * Kinds of referral reward, read and written in JSON by name rather than number.
 */
using System.Text.Json.Serialization;

namespace MineZo.Shared.Models.ReferAFriend;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum ReferralRewardType
{
    Gem,
    Chest,
    Voucher,
    CollectionItem,
    TitlePrefix,
    TitleSuffix,
}
