namespace ProdInformation
{
    /// <summary>
    /// The installed products of one product-type code, as the host's product-information object lists them.
    /// </summary>
    public interface ProductList
    {
        int Count { get; }

        Product this[int index] { get; }
    }

    /// <summary>
    /// One installed product.
    /// </summary>
    public interface Product
    {
        string Caption { get; }
    }
}
