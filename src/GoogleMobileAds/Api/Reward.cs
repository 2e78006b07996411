/*
 * Event data describing a reward by its type string and numeric amount.
 */
namespace GoogleMobileAds.Api
{
    using System;

    public class Reward : EventArgs
    {
       public String Type { get; set; }
       public Double Amount { get; set; }
    }
}
