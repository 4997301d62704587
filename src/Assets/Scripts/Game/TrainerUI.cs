/*
 * Lists a trainer's skills, re-sorted in place on every GUI pass by the chosen header column, and
 * lets the player pick one the party can afford and learn. Picking a skill hands control to the
 * PlayerHud: it enters target mode, calls back PlayerSelector to filter creatures, and then calls
 * PlayerSelected to teach the skill and take the gold, or PlayerSelectCanceled. m_selectedItem
 * links the two halves, because the HUD callbacks read the skill back from TrainerType.Skills by
 * that index.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TrainerUI : MonoBehaviour
{
    public Action OnDone;
    
    private enum SortMode
    {
        Descending,
        Ascending
    }
    /// <summary>
    /// One direction is shared by every column. Clicking the active header again flips it; clicking
    /// another header keeps it.
    /// </summary>
    private SortMode m_sortMode = SortMode.Ascending;
    
    private PlayerHud m_hud;
    
    public WorldObject WorldObject;
    public AnimatedTextureAtlas WorldObjectTexture;

    public WorldTrainerType TrainerType;
    
    public HeaderColumn[] SkillColumns;
    private HeaderColumn m_sortColumn;
    
    private int m_firstItem;
    private int m_selectedItem;

    public Rect IconRect;
    public Rect DialogRect;
    public Rect InventoryRect;

    void Start()
    {
        m_hud  = GetComponent<PlayerHud>();
        m_firstItem = 0;
        m_selectedItem = -1;
        // Sorting starts on the first configured column, so SkillColumns needs at least one entry.
        m_sortColumn = SkillColumns[0];
    }

    void OnGUI()
    {
        GameUI.Setup();

        if (m_sortColumn != null)
        {
            // This sorts TrainerType.Skills itself, not a copy. Its order, and the row indexes the
            // list hands back, follow the current sort.
            SortItems(TrainerType.Skills, m_sortColumn, m_sortMode);
        }

        // While the HUD is choosing a target, the skill list is hidden and only the prompt is
        // drawn.
        if (m_hud.Mode == PlayerHudMode.Target)
        {
            GameUI.CenteredLabel(160, 120, "Who will learn?");
        }
        else
        {
            GUI.TextArea(DialogRect, TrainerType.InteractiveDescription);

            GameUI.DrawTextureScale(WorldObjectTexture,
                                    WorldObjectTexture.Animations[WorldObject.Type.IconAnimations[0]].Frames[0],
                                    IconRect.x, IconRect.y, 2);
            
            GameUIEx.DrawList(GameUIEx.ListOptions.Default, InventoryRect,
                SkillColumns, ColumnFormatter, null,
                TrainerType.Skills ,
                ref m_firstItem, m_selectedItem,
                (column) => 
                {
                    if (m_sortColumn == column)
                    {
                        m_sortMode = m_sortMode == SortMode.Ascending ? SortMode.Descending:
                                                                        SortMode.Ascending;
                    }
                    m_sortColumn = column;
                },
                (item) => 
                {
                    m_selectedItem = item;
                }, CanSelect, LearnSkill);
        }
    }

    private void SortItems(List<TrainerSkill> items, HeaderColumn column, SortMode mode)
    {   
        Comparison<TrainerSkill> cmp = (x, y) =>
        {
            if (mode == SortMode.Ascending)
            {
                // Keys come from ColumnFormatter, so Cost is compared as its decimal text.
                // Descending order just swaps the operands.
                return string.Compare(ColumnFormatter(column, x), ColumnFormatter(column, y));
            }
            else
            {
                return string.Compare(ColumnFormatter(column, y), ColumnFormatter(column, x));
            }
        };
        
        items.Sort(cmp);
    }

    private void LearnSkill(TrainerSkill skill)
    {
        m_hud.Mode = PlayerHudMode.Target;
        m_hud.OnPlayerSelected = PlayerSelected;
        m_hud.CanPlayerSelect = PlayerSelector;
        m_hud.OnSelectionCancel = PlayerSelectCanceled;
    }

    private void PlayerSelected(Creature c)
    {
        // The skill is read by index from the sorted list, so this relies on m_selectedItem still
        // pointing at the row the player chose.
        TrainerSkill skill = TrainerType.Skills[m_selectedItem];

        c.TeachSkill(skill.Skill, false);
        // Gold is deducted only after the HUD confirms a creature; cancelling through
        // PlayerSelectCanceled costs nothing.
        Game.World.Resources.Gold -= skill.Cost;

        m_hud.Mode = PlayerHudMode.Disable;
        m_selectedItem = -1;
    }

    private bool PlayerSelector(Creature c)
    {
        return c.CanTeachSkill(TrainerType.Skills[m_selectedItem].Skill);
    }

    private void PlayerSelectCanceled()
    {
        m_hud.Mode = PlayerHudMode.Disable;
    }

    private string ColumnFormatter(HeaderColumn column, TrainerSkill skill)
    {
        // Any column other than the one named Cost shows the skill name.
        if (column.Name == "Cost")
        {
            return skill.Cost.ToString();
        }
        else
        {
            return skill.Skill.Name;
        }
    }

    private bool CanLearn(Creature c, Skill skill)
    {
        return c.CanTeachSkill(skill);
    }

    private bool CanSelect(TrainerSkill skill)
    {
        // A row is selectable only if its cost fits within the current gold and at least one
        // active party member can learn the skill.
        if (skill.Cost <= Game.World.Resources.Gold)
        {
            foreach (Character c in m_hud.Party.ActiveMembers)
            {
                if (CanLearn(c, skill.Skill))
                {
                    return true;
                }
            }
        }

        return false;
    }
}
