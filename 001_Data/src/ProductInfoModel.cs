/*
 * Pairs server entries with their config rows: ProductInfoModel joins a ProductInfo to its
 * t_payBean, and GiftInfoModel joins a GiftInfo to its t_package_priceBean.
 */
using UnityEngine;
using Message;
using Data.Beans;

//随身卡实体类
public class ProductInfoModel
{
    public ProductInfo info;
    public t_payBean bean;

    public ProductInfoModel(ProductInfo info, t_payBean bean)
    {
        this.info = info;
        this.bean = bean;
    }
}

public class GiftInfoModel
{
    public GiftInfo info;
    public t_package_priceBean bean;

    public GiftInfoModel(GiftInfo info, t_package_priceBean bean)
    {
        this.info = info;
        this.bean = bean;
    }
}
