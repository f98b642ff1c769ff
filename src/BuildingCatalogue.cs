/*
 * Lists the buildings a plot can hold, from first to last. Each entry's first argument equals its
 * index, and God.GetBuilding relies on that by indexing the list with the order. BuyBuildingButton
 * asks for the current order plus one, treating an empty plot as -1, so an empty plot offers
 * house1. After office5 (order 9) the lookup for order 10 returns null, and the row shows the max
 * level.
 */
using System.Collections.Generic;

/// <summary>
/// Every building a plot can hold, by order: each plot climbs the list one building at a time.
/// </summary>
public static class BuildingCatalogue {
	/// <summary>
	/// Going down the list, the last two numbers grow at every step: 100, 500, 2500, and so on, and
	/// 1, 4, 15, 60, and so on.
	/// </summary>
	public static List<BuildingDefinition> buildings = new List<BuildingDefinition>() {
		new BuildingDefinition(0, "house1", "building_house1", "desc_house1", "Prefabs/Buildings/house1", "house1", "house1", 100, 1),
		new BuildingDefinition(1, "house2", "building_house2", "desc_house2", "Prefabs/Buildings/house2", "house2", "house2", 500, 4),
		new BuildingDefinition(2, "apartment1", "building_apartment1", "desc_apartment1", "Prefabs/Buildings/apartment1", "apartment1", "apartment1", 2500, 15),
		new BuildingDefinition(3, "apartment2", "building_apartment2", "desc_apartment2", "Prefabs/Buildings/apartment2", "apartment2", "apartment2", 12000, 60),
		new BuildingDefinition(4, "shop1", "building_shop1", "desc_shop1", "Prefabs/Buildings/shop1", "shop1", "shop1", 60000, 250),
		new BuildingDefinition(5, "office1", "building_office1", "desc_office1", "Prefabs/Buildings/office1", "office1", "office1", 300000, 1000),
		new BuildingDefinition(6, "office2", "building_office2", "desc_office2", "Prefabs/Buildings/office2", "office2", "office2", 1500000, 4500),
		new BuildingDefinition(7, "office3", "building_office3", "desc_office3", "Prefabs/Buildings/office3", "office3", "office3", 8000000, 20000),
		new BuildingDefinition(8, "office4", "building_office4", "desc_office4", "Prefabs/Buildings/office4", "office4", "office4", 40000000, 90000),
		new BuildingDefinition(9, "office5", "building_office5", "desc_office5", "Prefabs/Buildings/office5", "office5", "office5", 200000000, 400000)
	};
}
