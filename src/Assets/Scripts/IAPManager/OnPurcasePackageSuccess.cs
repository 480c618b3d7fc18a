/*
 * Callback signature for a successful package purchase, given its SKU id.
 */
using System;
public delegate void OnPurcasePackageSuccess(String skuId);
