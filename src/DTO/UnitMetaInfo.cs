/*
 * Holds one unit's settings: id, name, theater, speed, health and default bullet. These fields
 * match the keys in Constant.units entries.
 */
namespace DTO
{
    public class UnitMetaInfo
    {

        /// <summary>
        /// dafaultBullet keeps the spelling used in those entries.
        /// </summary>
        public UnitMetaInfo(int id, string name, Constant.Theater theater, int speed, int health, int dafaultBullet)
        {
            this.id = id;
            this.name = name;
            this.theater = theater;
            Speed = speed;
            this.health = health;
            this.dafaultBullet = dafaultBullet;
        }

        public int id { get; set; }
        public string name { get; set; }
        public Constant.Theater theater { get; set; }
        public int Speed { get; set; }
        public int health { get; set; }
        public int dafaultBullet { get; set; }

    }
}
