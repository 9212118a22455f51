/*
 * Gathers one container per config table under a single lazily created instance and loads them all
 * in one pass. Callers reach table data through Instance and the public container fields once
 * loadAll has run. ConfLoader must be initialised with the archive before loadAll, because the
 * containers read their tables through its getStreamByteName. When that call returns null,
 * t_buildContainer, t_guardTroopContainer and t_sign_inContainer only log an error and stay empty.
 */
namespace Data.Containers
{
    public class GameDataManager
    {
        /// <summary>
        /// Stays null until Instance is first read. Nothing here clears it, so the same containers
        /// last for the rest of the run.
        /// </summary>
        private static GameDataManager instance;

        public static GameDataManager Instance
        {
            get
            {
                // The first read constructs the manager, which also constructs every container
                // field below before any data is loaded.
                if (instance == null)
                {
                    instance = new GameDataManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// Each field is created empty at construction and is filled only when loadAll calls its
        /// loadDataFromBin. The fields are public and not readonly, so other code can swap in a
        /// different container, and loadAll will then load that replacement instead.
        /// </summary>
        public t_Interstellar_caravanContainer t_Interstellar_caravanContainer = new t_Interstellar_caravanContainer();
        public t_RewardContainer t_RewardContainer = new t_RewardContainer();
        public t_account_whitelistContainer t_account_whitelistContainer = new t_account_whitelistContainer();
        public t_activityContainer t_activityContainer = new t_activityContainer();
        public t_anythingContainer t_anythingContainer = new t_anythingContainer();
        public t_back_musicContainer t_back_musicContainer = new t_back_musicContainer();
        public t_battleButtonContainer t_battleButtonContainer = new t_battleButtonContainer();
        public t_battle_effectContainer t_battle_effectContainer = new t_battle_effectContainer();
        public t_biaoqingContainer t_biaoqingContainer = new t_biaoqingContainer();
        public t_buffContainer t_buffContainer = new t_buffContainer();
        public t_buildContainer t_buildContainer = new t_buildContainer();
        public t_buildingContainer t_buildingContainer = new t_buildingContainer();
        public t_buttonContainer t_buttonContainer = new t_buttonContainer();
        public t_chronicleContainer t_chronicleContainer = new t_chronicleContainer();
        public t_event_rank_rewardContainer t_event_rank_rewardContainer = new t_event_rank_rewardContainer();
        public t_exerciseContainer t_exerciseContainer = new t_exerciseContainer();
        public t_facebook_urlContainer t_facebook_urlContainer = new t_facebook_urlContainer();
        public t_formationContainer t_formationContainer = new t_formationContainer();
        public t_guardContainer t_guardContainer = new t_guardContainer();
        public t_guardTroopContainer t_guardTroopContainer = new t_guardTroopContainer();
        public t_herolistContainer t_herolistContainer = new t_herolistContainer();
        public t_iconListContainer t_iconListContainer = new t_iconListContainer();
        public t_icon_buildingContainer t_icon_buildingContainer = new t_icon_buildingContainer();
        public t_itemContainer t_itemContainer = new t_itemContainer();
        public t_landNameContainer t_landNameContainer = new t_landNameContainer();
        /// <summary>
        /// The language table is loaded in the same pass as the others. The translated getters in
        /// the beans resolve their ids when read, not when loaded, so this table's place in the
        /// order does not change the raw strings those beans store.
        /// </summary>
        public t_languageContainer t_languageContainer = new t_languageContainer();
        public t_mainmenuContainer t_mainmenuContainer = new t_mainmenuContainer();
        public t_newbieContainer t_newbieContainer = new t_newbieContainer();
        public t_newbie_dataContainer t_newbie_dataContainer = new t_newbie_dataContainer();
        public t_newbie_stepContainer t_newbie_stepContainer = new t_newbie_stepContainer();
        public t_notifyContainer t_notifyContainer = new t_notifyContainer();
        public t_npcCityInfoContainer t_npcCityInfoContainer = new t_npcCityInfoContainer();
        public t_outputContainer t_outputContainer = new t_outputContainer();
        public t_package_priceContainer t_package_priceContainer = new t_package_priceContainer();
        public t_payContainer t_payContainer = new t_payContainer();
        public t_propContainer t_propContainer = new t_propContainer();
        public t_random_eventContainer t_random_eventContainer = new t_random_eventContainer();
        public t_recruitContainer t_recruitContainer = new t_recruitContainer();
        public t_resolving_powerContainer t_resolving_powerContainer = new t_resolving_powerContainer();
        public t_selectPlanetContainer t_selectPlanetContainer = new t_selectPlanetContainer();
        public t_sensitive_wordContainer t_sensitive_wordContainer = new t_sensitive_wordContainer();
        public t_server_functionContainer t_server_functionContainer = new t_server_functionContainer();
        public t_sign_inContainer t_sign_inContainer = new t_sign_inContainer();
        public t_sign_rewardContainer t_sign_rewardContainer = new t_sign_rewardContainer();
        public t_skillContainer t_skillContainer = new t_skillContainer();
        public t_skillEffectContainer t_skillEffectContainer = new t_skillEffectContainer();
        public t_skillResearchContainer t_skillResearchContainer = new t_skillResearchContainer();
        public t_soldierContainer t_soldierContainer = new t_soldierContainer();
        public t_soldier_techContainer t_soldier_techContainer = new t_soldier_techContainer();
        public t_starDesContainer t_starDesContainer = new t_starDesContainer();
        public t_taskContainer t_taskContainer = new t_taskContainer();
        public t_ui_musicContainer t_ui_musicContainer = new t_ui_musicContainer();
        public t_unionContainer t_unionContainer = new t_unionContainer();
        public t_union_rightContainer t_union_rightContainer = new t_union_rightContainer();

        /// <summary>
        /// 载入全部配置表
        /// </summary>
        public void loadAll()
        {
            // The containers load one after another in this fixed order. t_buildContainer,
            // t_guardTroopContainer and t_sign_inContainer catch and log their own load errors, so
            // a failure in one of them does not stop the tables after it.
            t_Interstellar_caravanContainer.loadDataFromBin();
            t_RewardContainer.loadDataFromBin();
            t_account_whitelistContainer.loadDataFromBin();
            t_activityContainer.loadDataFromBin();
            t_anythingContainer.loadDataFromBin();
            t_back_musicContainer.loadDataFromBin();
            t_battleButtonContainer.loadDataFromBin();
            t_battle_effectContainer.loadDataFromBin();
            t_biaoqingContainer.loadDataFromBin();
            t_buffContainer.loadDataFromBin();
            // Loads t_buildBean.bytes from the archive, creating one t_buildBean per row keyed by
            // t_id.
            t_buildContainer.loadDataFromBin();
            t_buildingContainer.loadDataFromBin();
            t_buttonContainer.loadDataFromBin();
            t_chronicleContainer.loadDataFromBin();
            t_event_rank_rewardContainer.loadDataFromBin();
            t_exerciseContainer.loadDataFromBin();
            t_facebook_urlContainer.loadDataFromBin();
            t_formationContainer.loadDataFromBin();
            t_guardContainer.loadDataFromBin();
            // Loads t_guardTroopBean.bytes. A duplicate t_id in that file stops the table at the
            // duplicate and leaves the earlier rows in place.
            t_guardTroopContainer.loadDataFromBin();
            t_herolistContainer.loadDataFromBin();
            t_iconListContainer.loadDataFromBin();
            t_icon_buildingContainer.loadDataFromBin();
            t_itemContainer.loadDataFromBin();
            t_landNameContainer.loadDataFromBin();
            t_languageContainer.loadDataFromBin();
            t_mainmenuContainer.loadDataFromBin();
            t_newbieContainer.loadDataFromBin();
            t_newbie_dataContainer.loadDataFromBin();
            t_newbie_stepContainer.loadDataFromBin();
            t_notifyContainer.loadDataFromBin();
            t_npcCityInfoContainer.loadDataFromBin();
            t_outputContainer.loadDataFromBin();
            t_package_priceContainer.loadDataFromBin();
            t_payContainer.loadDataFromBin();
            t_propContainer.loadDataFromBin();
            t_random_eventContainer.loadDataFromBin();
            t_recruitContainer.loadDataFromBin();
            t_resolving_powerContainer.loadDataFromBin();
            t_selectPlanetContainer.loadDataFromBin();
            t_sensitive_wordContainer.loadDataFromBin();
            t_server_functionContainer.loadDataFromBin();
            // Loads t_sign_inBean.bytes in the same way.
            t_sign_inContainer.loadDataFromBin();
            t_sign_rewardContainer.loadDataFromBin();
            t_skillContainer.loadDataFromBin();
            t_skillEffectContainer.loadDataFromBin();
            t_skillResearchContainer.loadDataFromBin();
            t_soldierContainer.loadDataFromBin();
            t_soldier_techContainer.loadDataFromBin();
            t_starDesContainer.loadDataFromBin();
            t_taskContainer.loadDataFromBin();
            t_ui_musicContainer.loadDataFromBin();
            t_unionContainer.loadDataFromBin();
            // t_buildContainer, t_guardTroopContainer and t_sign_inContainer clear their list and
            // map before reading, so calling loadAll a second time replaces their rows rather than
            // appending to them.
            t_union_rightContainer.loadDataFromBin();
        }
    }
}
