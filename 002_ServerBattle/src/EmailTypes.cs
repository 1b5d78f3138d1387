/// <summary>
/// The kind of an email attachment, as ListItem_EmailReward.Init takes it: 0 a resource (coin),
/// 1 an item or pet.
/// </summary>
public enum ATTACH_TYPE
{
    Resource = 0,
    Item = 1,
}

/// <summary>
/// Resource ids of email attachments (PKS_ZC_EMAIL_READ.ResRewards). Each shows with the label
/// "Coin" + its id; 1 (gold) is drawn as text by ListItem_EmailReward, the others by the coin icon
/// named after the id.
/// </summary>
public enum RES_TYPE
{
    Gold = 1,
    Diam = 2,
    Honour = 3,
    Coupons = 4,
    CopyPoints = 5,
    CoupleCard = 6,
    ArenaCoin = 7,
}
