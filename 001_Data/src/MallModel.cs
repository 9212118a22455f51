/*
 * Holds the server's products and gift bags together with the product ids reported by the SDK
 * inventory. setServerProdcutList rebuilds both lists from a ResProductList and keeps only entries
 * whose numeric productId has a matching config bean. getShowProducts keeps the products whose id
 * appears in the SDK inventory, in inventory order, while gifts are returned without filtering.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Message;

public class MallModel
{
        public List<string> SDKInventoryList;
        public List<ProductInfoModel> ProductList;      //钻石列表
        public List<GiftInfoModel> GiftList;            //资源列表

        public MallModel()
        {
     

        }

        /// <summary>
        /// 获取显示或闲置
        /// </summary>
        /// <returns></returns>
        public List<ProductInfoModel> getShowProducts()
        {
                List<ProductInfoModel> res = new List<ProductInfoModel>();
                // If either list is still null, an empty list is returned.
                if (SDKInventoryList != null && ProductList != null)
		{
			foreach (var id in SDKInventoryList)
			{
				foreach (var item in ProductList)
				{
					// An id that appears twice in the inventory adds the same product twice.
					if (id.Equals(item.info.productId))
					{
						res.Add(item);
                                                                        
					}
				}                                
			}
                       
		}        
                return res;
                
        }

        /// <summary>
        /// 获取显示或闲置
        /// </summary>
        /// <returns></returns>
        public List<GiftInfoModel> getShowGifts()
        {
                // Returns the stored list itself, which is null until setServerProdcutList has
                // run.
                return GiftList;                

        }

        public void setServerProdcutList(ResProductList res)
        {                
                // Both lists are replaced completely on every reply rather than merged.
                ProductList = new List<ProductInfoModel>();
                foreach (var item in res.products )
		{
                        // Entries without a config bean are dropped, and a non-numeric productId
                        // makes int.Parse throw.
                        var sdkBean = BeanFactory.getPayBean(int.Parse(item.productId));
                        if (sdkBean != null)
		        {
                                ProductList.Add(new ProductInfoModel(item, sdkBean));
		        }
                }
                GiftList = new List<GiftInfoModel>();
                foreach (var item in res.giftBag )
		{
                        var sdkBean = BeanFactory.getPackagePriceBean(int.Parse(item.productId));
                        if (sdkBean != null)
                        {
                                GiftList.Add(new GiftInfoModel(item, sdkBean));
                        }
                }
        }
}
