/// <summary>
/// Store items: five dia bundles, named by amount, and four packages.
/// </summary>
public enum en_purchaseItems
{
	dia_50,
	dia_300,
	dia_650,
	dia_1950,
	dia_7500,
	package_1,
	package_2,
	package_3,
	package_4
}
