/*
 * Holds one bullet's settings. Constant.parseJsonToBulletsData builds one per parsed entry and
 * keys it by id.
 */
namespace DTO
{
    public class BulletMetaInfo
    {

        public BulletMetaInfo(int id, int speed, int demage, string spriteName, Constant.Bullet_Pattern pattern)
        {
            this.id = id;
            Speed = speed;
            this.demage = demage;
            this.pattern = pattern;
            this.spriteName = spriteName;
        }

        public int id { get; set; }
        public int Speed { get; set; }
        public int demage { get; set; }
        public string spriteName { get; set; }
        public Constant.Bullet_Pattern pattern { get; set; }

    }
}
