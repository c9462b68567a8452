/*
 * Pairs an integer Quota with a list of reward entries.
 */
namespace MineZo.Shared.Models.ReferAFriend;

public sealed record RewardQuest(int Quota, List<RewardItemList> Rewards);
