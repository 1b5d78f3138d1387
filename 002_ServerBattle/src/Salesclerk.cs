/// <summary>
/// The clerk of a shop, from the shop's row of the Shop table: name, portrait and what he says.
/// </summary>
public class Salesclerk : ISalesclerk
{
    private Shop mShop;

    public Salesclerk(Shop shop)
    {
        mShop = shop;
    }

    public string Name { get { return mShop.ShopData.GetString("ClerkName"); } }

    public string Icon { get { return mShop.ShopData.GetString("ClerkIcon"); } }

    public string OpenWord { get { return mShop.ShopData.GetString("OpenWord"); } }

    public string SellWord { get { return mShop.ShopData.GetString("SellWord"); } }

    public IShop Shop { get { return mShop; } }
}
