/*
 * Names the add, update and delete changes for system and status adverts.
 */
namespace CalriNo.LECBroadcast
{
    public enum AdvertiseCodes
	{
		AdvertiseAddSysInfo,
		AdvertiseAddStatInfo,
		AdvertiseUpdateSysInfo,
		AdvertiseDeleteSysInfo,
		AdvertiseUpdateStatInfo,
		AdvertiseDeleteStatInfo,
	}
}
