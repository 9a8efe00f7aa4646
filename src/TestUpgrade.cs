/*
 * Panel for editing the current gang's armor, superman, skill and left-pet levels. PanelShow
 * copies the levels into fields and labels. The L and R methods step a field down or up within 1
 * to 60 and refresh its label. PanelHide writes the fields back to GameData's current gang, calls
 * Count and logs GetValue, so nothing is written until the panel hides.
 */
using System;
using UnityEngine;

public class TestUpgrade : KXPanel
{
	public UILabel mArmorLevel;
      
	public UILabel mSuperManLevel;

	public UILabel mSkillLevel;

	public UILabel mPetLevel;

	public UILabel mName;

      /// <summary>
      /// Cached at show; PanelHide writes to whatever CurrentGang is at that time but reads the
      /// right pet from this cached gang.
      /// </summary>
      private Gang gang;

	private int aLevel;

	private int sLevel;

	private int skillLevel;

	private int petLevel;

	public TestUpgrade ()
	{
	}

      protected override void PanelShow ()
      {
          mLobby.BackId = 1;
          ShowUI ((int)KXLobbyUIStruct.Common_Title, new Title (true, "title_Upgrade", false));

          gang = GameData.Singleton.CurrentGang;
          aLevel = gang.ArmorM.Level;
          sLevel = gang.SuperManM.Level;
          skillLevel = gang.SkillM.Level;

          // Without a left pet, petLevel is zero, which makes the label read as "no pet".
          if(gang.LeftPetM != null)
          {
              petLevel = gang.LeftPetM.Level;
          }
          else
          {
              petLevel = 0;
          }
          if (mArmorLevel != null)
          {
              mArmorLevel.text = aLevel.ToString();
          }
          if (mSuperManLevel != null)
          {
              mSuperManLevel.text = sLevel.ToString();
          }
          if (mSkillLevel != null)
          {
              mSkillLevel.text = skillLevel.ToString();
          }
          if (mPetLevel != null)
          {
              if (petLevel == 0)
              {
                  mPetLevel.text = "没有宠物";
              }
              else
              {
                  mPetLevel.text = petLevel.ToString();
              }

          }

          if (mName != null)
          {
              mName.text = gang.SuperManM.Name;
          }
      }

      public override string GetBackgroundSpriteName ()
      {
          return "Background2";
      }

      public void LArmor()
      {
          // Example: aLevel 1 decremented to 0 is clamped back to 1, so the level never goes below
          // 1.
          aLevel--;

          if(aLevel < 1)
          {
              aLevel = 1;
          }

          mArmorLevel.text = aLevel.ToString();
      }

      public void RArmor()
      {
          aLevel++;

          // Example: 60 plus one is 61, clamped to 60, the top of the range for every level here.
          if (aLevel > 60)
          {
              aLevel = 60;
          }

          mArmorLevel.text = aLevel.ToString();
      }

      public void LSuperMan()
      {
          sLevel--;

          if (sLevel < 1)
          {
              sLevel = 1;
          }

          mSuperManLevel.text = sLevel.ToString();
      }

      public void RSuperMan()
      {
          sLevel++;

          if (sLevel > 60)
          {
              sLevel = 60;
          }

          mSuperManLevel.text = sLevel.ToString();
      }

      public void LSkill()
      {
          skillLevel--;

          if (skillLevel < 1)
          {
              skillLevel = 1;
          }

          mSkillLevel.text = skillLevel.ToString();
      }

      public void RSkill()
      {
          skillLevel++;

          if (skillLevel > 60)
          {
              skillLevel = 60;
          }

          mSkillLevel.text = skillLevel.ToString();
      }

      public void LLeftPet()
      {
          // From the no-pet value 0, stepping down gives -1, clamped to 1, so either button
          // replaces the no-pet text with 1.
          petLevel--;

          if (petLevel < 1)
          {
              petLevel = 1;
          }

          mPetLevel.text = petLevel.ToString();

      }

      public void RLeftPet()
      {
          petLevel++;

          if (petLevel > 60)
          {
              petLevel = 60;
          }

          mPetLevel.text = petLevel.ToString();
      }
      /// <summary>
      /// petLevel is the left pet's; the right pet keeps its own level.
      /// </summary>
      protected override void PanelHide()
      {
          // The levels written are the panel's fields, unchanged from show if no button was
          // pressed.
          GameData.Singleton.CurrentGang.SetArmorLevel(aLevel);
          GameData.Singleton.CurrentGang.SetSuperManLevel(sLevel);
          GameData.Singleton.CurrentGang.SetSkillLevel(skillLevel);
          GameData.Singleton.CurrentGang.SetLeftPetLevel(petLevel);
          GameData.Singleton.CurrentGang.SetRightPetLevel(gang.RightPetM != null ? gang.RightPetM.Level : 0);
          GameData.Singleton.CurrentGang.Count();
          KXDebug.Log(GameData.Singleton.CurrentGang.GetValue());
      }
}
