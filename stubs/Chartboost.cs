// Stand-in for the Chartboost ad service's binding: not Chartboost. It shows no ad and only logs each call.
using UnityEngine;

namespace Chartboost {
    public static class CBBinding {
        public static void init () {
            Debug.Log("Chartboost stand-in: init");
        }

        public static void showInterstitial (string location) {
            Debug.Log("Chartboost stand-in: no interstitial shown at " + location);
        }
    }
}
