/*
 * Static lookup tables and constants for car bodies, drops and explosives. The body dictionaries
 * start empty here and are read through the helper methods, which differ in how they treat a
 * missing key. Other values are a drop torque, a collider name, explosive ranges and a cash
 * particle object held in a static field.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Static
{
    public static class BodyParts
    {
        public static readonly Dictionary<DropType, GameObject> Containers = new Dictionary<DropType, GameObject>();
        public static readonly Dictionary<DropType, MeshRenderer> ContainerMats = new Dictionary<DropType, MeshRenderer>();
        public static readonly Dictionary<string, GameObject> Bodies = new Dictionary<string, GameObject>();
        public static readonly Dictionary<int, int> CollectorBoxCash = new Dictionary<int, int>();

        /// <summary>
        /// Indexes directly, so a type with no entry throws KeyNotFoundException.
        /// </summary>
        public static GameObject GET_BODY_CONTAINER(DropType type) => Containers[type];

        /// <summary>
        /// Gives null when the type has no entry.
        /// </summary>
        public static MeshRenderer GET_BODY_CONTAINER_MAT(DropType type) => ContainerMats.GetValueOrDefault(type);

        /// <summary>
        /// The key is the type's text, an underscore and the car id; a missing key throws.
        /// </summary>
        public static GameObject GET_BODY_BY_TYPE(DropType type, int carId) => Bodies[type + "_" + carId];

        /// <summary>
        /// Joins the type's text and the tag with no separator.
        /// </summary>
        public static string GET_BODY_TAG(DropType type, string additionalTag) => type + additionalTag;

        /// <summary>
        /// Throws when the car id has no entry.
        /// </summary>
        public static int GetBodyCollectorBoxCash(int carId) => CollectorBoxCash[carId];
    }

    public static class CAR
    {
        public static class DROP
        {
            public static readonly Vector3 DROP_TORQUE = new Vector3(0f, 0f, 2f);
        }
    }

    public static class COMPONENTS
    {
        public const string UNDER_CAR_COLLIDER = "UnderCarCollider";

        public static class EXPLOSIVE_COMPONENT
        {
            public const float CAN_DAMAGE_RAIDUS = 5f;
            public const float GasCanDamageRange = 20f;

            /// <summary>
            /// Each read gives a new float from 10 to 20, half to the full GasCanDamageRange.
            /// </summary>
            public static float RandomGasCanDamageRange => Random.Range(GasCanDamageRange * 0.5f, GasCanDamageRange);
        }
    }

    public static class MAIN_DATA
    {
        public static GameObject CASH_PARTICLE_BODY;
    }
}
