#!/usr/bin/env python3
# Makes TableDB.bytes (the game's table data) next to this file: the tables in the order, row counts and
# field types src/Table_Load.cs reads (i = Int32, f = Single, s = 7-bit length + UTF-8). Values are made up,
# tuned so each job can be reached within minutes from a new save. Run: python3 make_tabledb.py
import os, struct

out = bytearray()

def put(kind, v):
    if kind == 'i':
        out.extend(struct.pack('<i', v))
    elif kind == 'f':
        out.extend(struct.pack('<f', v))
    else:
        b, n = v.encode('utf-8'), len(v.encode('utf-8'))
        while n >= 0x80:
            out.append(n & 0x7F | 0x80)
            n >>= 7
        out.append(n)
        out.extend(b)

def table(schema, count, rows):
    assert len(rows) == count, (schema, len(rows))
    for r in rows:
        assert len(r) == len(schema), r
        for k, v in zip(schema, r):
            put(k, v)

# ---- texts: names keyed by table key (EditText.Text(key), sConv(key)), fixed ids the code names, and ids for table fields
TEXTS = {
    1: 'Oasis', 2: 'Quests', 3: 'Explore', 4: 'Artifacts', 5: 'Hearts', 6: 'Shop',
    200010: 'Skip tutorial', 300005: '+{0} gems',
    100000: 'Start', 100001: 'Level up', 100002: 'Heart bonus +{0}%', 100003: 'Hearts per second: {0}',
    100004: 'Seed chance: {0}', 100005: 'Seeds drop while you tap', 100006: 'Next boost at Lv. ',
    100007: 'Goal: {0} hearts', 100008: 'Counts: {0}', 100009: 'Next quest bonus at Lv. ',
    100010: 'Hearts per tap: {0}', 100011: 'Next double at Lv. ', 100012: 'Next land at Lv. ', 100013: 'MAX',
    100014: 'Goal reached: {0}%', 100015: 'New artifact!', 100016: 'An artifact is unlocked.', 100017: 'Reward',
    100018: 'Hearts received!', 100019: 'Gems received!', 100020: 'Purchase complete!', 100021: 'Package received!',
    100022: 'Shadow off', 100023: 'Shadow on', 100024: 'Effects off', 100025: 'Effects on',
    100026: 'Music off', 100027: 'Music on', 100028: 'Seed hearts: {0}/s', 100029: 'Tap hearts: {0}',
    100030: 'Quest hearts: {0}/s', 100031: 'Artifacts: {0} / {1}', 100032: 'Artifact bonus: +{0}%',
    100033: 'Rebirth', 100034: 'Reach Lv. {0} to rebirth', 100035: 'Start over', 100036: 'Oasis level: {0}',
    100037: 'Artifact bonus pieces: {0}', 100038: 'Do you like the game?', 100039: 'Tell us what you think.',
    100040: 'I like it', 100041: 'Not really', 100042: 'Please rate the game.', 100043: 'It helps us a lot.',
    100044: 'OK', 100045: 'Later', 100046: 'Please send us a mail.', 100047: 'We read every mail.',
    100050: 'Purchase', 100051: 'Buy this item with gems?', 100052: '+20 gems', 100053: 'x{0}',
    100056: 'Level up', 100057: 'Buy', 100059: 'Quest speed x{0}!', 100060: 'Quest hearts x{0}!',
    100061: '{0} hearts/s', 100062: 'Instant!', 100063: '+{0} hearts', 100065: 'Seed hearts x{0}!',
    100066: '+{0} hearts/s', 100067: 'Hearts x{0}!', 100068: '+{0} per tap', 100069: 'Upgrade',
    100070: 'Lv.{0} {1}', 100071: '{0} s', 100072: 'Requires Lv. {0}', 100073: 'Time left {0}',
    100074: 'Goal: {0}', 100075: 'Counts: {0}', 100076: 'Explore', 100077: 'Exploring',
    100078: 'Reward ready', 100079: 'OK', 100087: 'Quest bonus up!', 100088: 'Auto quest', 100090: 'Buy land',
    100099: 'OK', 100118: 'Rebirth here', 100120: 'While you were away...', 100121: 'Hearts saved',
    100122: 'Watch ad x2', 100124: 'Welcome back!', 100126: 'Daily login reward', 100128: 'Daily reward',
    100129: 'Watch ad', 100130: 'Treasure chest', 100131: 'Open the chest for a gift', 100132: 'You got a bonus!',
    100134: 'You found treasure!', 100135: 'Treasure', 100140: 'Cloud save', 100141: 'Cloud load',
    100142: 'More games', 100144: 'Q&A', 100145: 'Guide', 100146: 'Credits', 100148: 'Your progress is saved.',
    100149: 'Yes', 100150: 'No', 100151: 'Quit the game?', 100157: 'Save picture', 100213: 'Language',
    100223: 'Coming soon', 100224: 'MAX', 100228: 'Push off', 100229: 'Push on', 100231: 'Buy to unlock',
    100234: 'Gems for the rebirth', 100235: 'Start over on a land and earn pieces.',
}
next_id = [100300]
def T(text):  # text id for a table field (shared when the text repeats)
    for k, v in TEXTS.items():
        if v == text and k >= 100300:
            return k
    TEXTS[next_id[0]] = text
    next_id[0] += 1
    return next_id[0] - 1
def names(base, lst):
    for i, n in enumerate(lst):
        TEXTS[base + i] = n

OASIS = ['Oasis', 'Seed', 'Cloud', 'Waterhole', 'Rain', 'Wind']
QUESTS = ['Earth', 'Air', 'Fire', 'Wind', 'Sky', 'Moon', 'Sun', 'Ocean', 'Aurora', 'Pole']
EXPLORES = ['Dunes', 'Canyon', 'Ruins', 'Mirage']
ARTIFACTS = ['Old Compass', 'Sand Glove', 'Seed Pouch', 'Green Leaf', 'Seed Jar', 'Quest Map', 'Explorer Badge',
             'Star Chart', 'Traveler Boots', 'Raindrop', 'Coupon', 'Moon Stone', 'Crystal', 'Sun Disk',
             'Phoenix Feather', 'Music Box', 'Golden Flute', 'Chat Shell', 'Wind Bell', 'Time Sand']
HEARTSHOP = ['Free Hearts', 'Music Helper', 'Skill Cooldown Reset', 'Heart Booster', 'Small Sandglass',
             'Big Sandglass', 'Rebirth Timer Reset']
GEMSHOP = ['Free Gems', 'Gem Package', 'Piece Package', 'Heart Package', '100 Gems', '600 Gems', '1300 Gems',
           '2800 Gems', '7500 Gems', '20000 Gems', 'Remove Ads']
BGMS = ['Desert Morning', 'Oasis Breeze', 'Starry Night', 'Dawn Song', 'Rainy Day', 'Snow Dance', 'Rainbow',
        'Aurora', 'Home Tune']
LANDS = ['Desert Oasis', 'Snow Oasis', 'Jungle Oasis']
for base, lst in ((100, OASIS), (200, QUESTS), (300, EXPLORES), (400, ARTIFACTS), (500, HEARTSHOP),
                  (600, GEMSHOP), (800, BGMS), (900, LANDS)):
    names(base, lst)

# ---- tables, built first so their text ids exist before Multilingual is written
# Oasis_Tab: 100 tap level (hearts), 101 seed level (hearts), 102-105 skills (gems, unlocked by oasis level)
OASIS_INFO = ['+{0} hearts per tap', '+{0} hearts per second from seeds', 'Cloud: {0} taps per second',
              'Waterhole: {0}x tap hearts at once', 'Rain: tap hearts +{0}%', 'Wind: seed hearts +{0}%']
OASIS_MORE = ['Tap the oasis to gather hearts.', 'Seeds fall while you tap; use them for hearts over time.',
              'The cloud taps for you for a while.', 'The waterhole gives a burst of hearts.',
              'Rain makes every tap worth more.', 'Wind makes seeds worth more.']
# The skills' Oasis_Level is one that brings a new tree group (Oasis_Up type 1), where the game shows new skill buttons.
#            TapPerH SecPerH Init Incr MaxLv CostH CostG CostInc Oasis_Level RunTime CoolTime
OASIS_VAL = [(1, 0, 1, 1, 9999, 5, 0, 20, 1, 0, 0), (0, 1, 1, 1, 9999, 10, 0, 25, 1, 0, 0),
             (0, 0, 3, 1, 10, 0, 5, 0, 5, 4, 10), (0, 0, 30, 10, 10, 0, 5, 0, 15, 1, 20),
             (0, 0, 50, 10, 10, 0, 10, 0, 20, 10, 30), (0, 0, 100, 20, 10, 0, 10, 0, 30, 10, 30)]
oasis_tab = []
for i, (tap, sec, init, inc, maxlv, ch, cg, ci, olv, run, cool) in enumerate(OASIS_VAL):
    oasis_tab.append((100 + i, 'ui/icon_' + OASIS[i].lower(), T(OASIS_INFO[i]), 0, tap, sec, init, inc, maxlv, ch,
                      cg, ci, 0, cool, olv, run, T(OASIS_MORE[i])))
# Oasis_Up 1000..1200: every 5 levels tap hearts x2; type 2 = move to the land's next stage, type 1 = new tree group;
# the last row (type 0) marks the end
LAND_STAGES = {10: '02', 25: '03', 50: '04', 100: '05'}
oasis_up = [(1000 + i, 5 * (i + 1), 2 if 5 * (i + 1) in LAND_STAGES else 1, 200,
             LAND_STAGES.get(5 * (i + 1), 'Group%02d' % (i + 1))) for i in range(200)] + [(1200, 9999, 0, 100, '')]
seed_up = [(1100 + i, 5 * (i + 1), 1, 200) for i in range(200)]
# Quest_Tab 200..209: seconds per run, cost, hearts per run
Q_COST = [10, 50, 200, 800, 3000, 10000, 40000, 150000, 600000, 2500000]
Q_GAIN = [5, 12, 40, 150, 500, 1600, 6000, 20000, 80000, 300000]
Q_TIME = [5, 8, 10, 12, 15, 18, 20, 24, 27, 30]
quest_tab = [(200 + i, 'ui/quest_%02d' % (i + 1), T('Finish the %s quest for hearts.' % q), str(Q_GAIN[i]),
              str(max(1, Q_GAIN[i] // 2)), float(Q_TIME[i]), str(Q_COST[i]), 15, str(Q_COST[i] * 5), 5 * (i + 1),
              T('A short trip to the %s.' % q.lower())) for i, q in enumerate(QUESTS)]
# Quest_Up 2000..2199 at levels 4, 7, 10, ...: the first ten odd rows halve the run time, the rest double the hearts
quest_up = [(2000 + i, 3 * i + 4, 1 if i % 2 and i < 20 else 2, 200, 200) for i in range(200)]
quest_all = [(2100 + i, 10 * (i + 1), 0, 0, 0) for i in range(100)]
# Explore 300..303; Option = ExpProgress code of the gains that count: 1 skill, 2 all, 3 all but skills, 4 taps/bonus
OPTION_TEXT = {1: 'Skill hearts', 2: 'All hearts', 3: 'All hearts but skills', 4: 'Tap hearts'}
EXP_SUB = ['Cross the dunes before time runs out.', 'Climb down the canyon.', 'Search the old ruins.',
           'Chase the mirage.']
#          goal incr% pieces run cool resetGem unlockLv option
EXP_VAL = [('30', 20, 2, 15, 20, 5, 1, 4), ('100', 20, 3, 60, 60, 5, 3, 3), ('300', 20, 4, 90, 60, 10, 5, 2),
           ('200', 20, 5, 60, 90, 10, 8, 1)]
explore = [(300 + i, 'ui/explore_%02d' % (i + 1), g, inc, 0, pc, run, cool, rg, 1, ulv, op, T(OPTION_TEXT[op]),
            T(EXP_SUB[i])) for i, (g, inc, pc, run, cool, rg, ulv, op) in enumerate(EXP_VAL)]
# Artifact 400..419: Type = unlock counter (ArtifactPanel.SetUnlockInfo), UnlockType = its threshold
UNLOCK = {1: 'Reach oasis Lv. {0} ({1}/{2})', 2: 'Tap {0} times ({1}/{2})', 3: 'Raise the seed to Lv. {0} ({1}/{2})',
          4: 'Use seeds {0} times ({1}/{2})', 5: 'Collect {0} seeds ({1}/{2})',
          6: 'Reach total quest Lv. {0} ({1}/{2})', 7: 'Open all {0} quests ({1}/{2})',
          8: 'Reach total explore Lv. {0} ({1}/{2})', 9: 'Explore {0} times ({1}/{2})', 10: 'Play {0} tunes ({1}/{2})',
          11: 'Tap {0} chats ({1}/{2})', 12: 'Collect {0} away bonuses ({1}/{2})', 13: 'Own {0} artifacts ({1}/{2})',
          14: 'Rebirth {0} times ({1}/{2})', 15: 'Coming soon ({1}/{2})'}
ART_UNLOCK = [(1, 3), (2, 10), (3, 3), (4, 1), (5, 3), (6, 5), (7, 10), (8, 4), (9, 1), (10, 1), (11, 1), (12, 1),
              (13, 3), (14, 1), (14, 2)] + [(15, 999)] * 5
# the tap artifact (401) doubles a tap at once and tops out soon, so its whole course is seen in a short play
artifact = [(400 + i, 'ui/artifact_%02d' % (i + 1), T('%s power: +{0}' % ARTIFACTS[i]), 0,
             *((100.0, 50.0, 3) if i == 1 else (5.0, 1.0, 20)), 2, 50, 2,
             thr, T(UNLOCK[typ]), 0, typ) for i, (typ, thr) in enumerate(ART_UNLOCK)]
artifact_bonus = [(4000 + i, i + 1, str(2 * (i + 1))) for i in range(300)]
# ShopHeart 500..506: Type 0 = ad, 1 = gems; Option = seconds of auto-quest hearts given
HS_INFO = ['Watch an ad for free hearts', 'Notes light up for a while', 'Skills are ready again',
           'Hearts x2 for a while', 'Get 1 hour of quest hearts', 'Get 4 hours of quest hearts',
           'Rebirth without waiting']
HS_VAL = [(0, 0, 600), (0, 0, 0), (1, 5, 0), (1, 10, 0), (1, 10, 3600), (1, 30, 14400), (1, 5, 0)]
shop_heart = [(500 + i, 'ui/heartshop_%02d' % (i + 1), T(HS_INFO[i]), t, c, o, i + 1) for i, (t, c, o) in enumerate(HS_VAL)]
# ShopGem 600..610: gems given, price (CNY, as in GameScene.SettingPaymentItem), pieces given
GS_VAL = [(20, 0, 0), (300, 3, 10), (0, 49, 100), (500, 116, 0), (100, 3, 0), (600, 15, 0), (1300, 34, 0),
          (2800, 64, 0), (7500, 164, 0), (20000, 324, 0), (0, 6, 0)]
GS_INFO = ['Watch an ad for free gems', 'Gems and pieces', 'Pieces for artifacts', 'Gems and a heart booster'] + \
          ['A bag of gems'] * 6 + ['No more ads']
shop_gem = [(600 + i, 'ui/gemshop_%02d' % (i + 1), T(GS_INFO[i]), g, float(p), pc, '', 'y', i + 1)
            for i, (g, p, pc) in enumerate(GS_VAL)]
# Achieve 700..749: ten groups of five thresholds, in the key ranges the code checks
ACH = [('Raise the oasis', [2, 5, 10, 20, 50]), ('Tap the oasis', [10, 50, 100, 500, 1000]),
       ('Use seeds', [1, 5, 10, 50, 100]), ('Rebirth', [1, 2, 5, 10, 20]), ('Level up quests', [5, 10, 20, 50, 100]),
       ('Explore', [1, 5, 10, 20, 50]), ('Play tunes', [1, 5, 10, 20, 50]), ('Tap chats', [1, 5, 10, 20, 50]),
       ('Collect away bonuses', [1, 3, 5, 10, 20]), ('Collect artifacts', [1, 3, 5, 10, 15])]
achieve = [(700 + 5 * g + j, 'ui/achieve_%02d' % (g + 1), T(txt), 0, v, 5 * (j + 1))
           for g, (txt, vals) in enumerate(ACH) for j, v in enumerate(vals)]
# Music_Lv 7000..: from OasisLv on, event tunes are drawn from 8000 up to (not incl.) Type
music_lv = [(7000 + i, lv, top) for i, (lv, top) in enumerate([(1, 8005), (3, 8010), (5, 8020), (10, 8040),
                                                               (20, 8080), (50, 8177)])]
BGM_VAL = [('y', 0, 0, ''), ('y', 1, 1, ''), ('y', 2, 0, ''), ('y', 3, 0, ''), ('y', 0, 2, ''), ('n', 0, 3, ''),
           ('n', 1, 4, ''), ('n', 2, 5, 'Korean'), ('n', 0, 0, '!Korean')]
bgm = [(800 + i, 'bgm/bgm_%02d' % (i + 1), t, d, w, l) for i, (t, d, w, l) in enumerate(BGM_VAL)]
# MusicCode 8000..8176: tunes on the note buttons (c d e f g a b z, at most 7 notes: GameScene.CheckNote keeps the
# last 7 played); 8177..8184: codes that change the day (types 7-9) and the weather (10-14). No code contains another.
TUNES = ['ccggaag', 'edcdeee', 'ccdcfe', 'eefggfe', 'cdefedc', 'gfedcde', 'cegzgec', 'zbagfed', 'abzbag',
         'fgazgfe', 'dfacza', 'egzbag']
ENV = ['czcz', 'azaz', 'eaea', 'fcfc', 'dbdb', 'bgbg', 'gege', 'zfzf']
assert not any(e in t for e in ENV for t in TUNES) and max(map(len, TUNES)) <= 7
music_code = [(8000 + i, TUNES[i % len(TUNES)], 0) for i in range(177)] + \
             [(8177 + i, c, 7 + i) for i, c in enumerate(ENV)]
CHATS = ['What a nice day!', 'I love this oasis.', 'Have you seen the rain?', 'Tap me again!',
         'The water is so clear.', 'Hearts everywhere!', "Let's go exploring.", 'Did you hear the music?',
         'The stars are bright tonight.', 'Thank you for the oasis!']
dialog = [(9000 + i, T(CHATS[i % len(CHATS)])) for i in range(81)]
AD_CHATS = ['Watch a short ad for a gift?', 'A gift is waiting for you!', 'Thanks for watching!']
dialog_ad = [(9100 + i, T(AD_CHATS[i % len(AD_CHATS)])) for i in range(12)]
# Tutorial 1..11, chained by next_num (0 ends). progress_trigger = ActTutoMgr.eTRIGGER: 1 OASIS_LEVEL, 2 OASIS_RESET,
# 3 QUEST_LEVELUP, 4 QUEST_REWARD, 5 HEART_TOTAL, 6 MUSIC, 7 MUSIC_PLAY, 8 TIME, 9 SEED_USING
LV_TXT, HEART_TXT = 'Raise the oasis to Lv. {0}. (Lv. {1})', 'Tap to gather {1} hearts. ({0}/{1})'
TUTO = [(8, 3, 0, 'Welcome to your oasis!'), (5, 5, 0, HEART_TXT), (1, 2, 0, LV_TXT),
        (9, 0, 0, 'Tap the seed button to use your seeds.'), (3, 200, 1, 'Raise the first quest to Lv. {1}. (Lv. {0})'),
        (4, 200, 0, 'Collect the quest reward.'), (5, 30, 0, HEART_TXT), (1, 3, 0, LV_TXT),
        (3, 201, 1, 'Raise the second quest to Lv. {1}. (Lv. {0})'), (1, 5, 0, LV_TXT),
        (8, 3, 0, 'Well done! Explore, collect artifacts and rebirth.')]
tutorial = [(i + 1, (i + 2) % (len(TUTO) + 1), 0, 0, 0, 0, trg, val, sub, T(txt), '')
            for i, (trg, val, sub, txt) in enumerate(TUTO)]
land = [(900, 'ui/land_01', 0, 0, 'Land_', 1, 1), (901, 'ui/land_02', 0, 0, 'Snow_', 2, 1),
        (902, 'ui/land_03', 10, 1, 'Jungle_', 3, 1)]

# ---- Multilingual: 602 rows; English in the US column, "<code>: English" in the others; free 1000xx ids are empty filler
LANGS = ['kr', 'us', 'jp', 'cn', 'tw', 'de', 'ru', 'es', 'it', 'id', 'th', 'pt', 'fr']
n = 100000
while len(TEXTS) < 602:
    TEXTS.setdefault(n, '')
    n += 1
multi = [(k,) + tuple(v if c == 'us' or not v else '%s: %s' % (c, v) for c in LANGS) for k, v in sorted(TEXTS.items())]

table('iss', 3, [(1, 'table_version', '1'), (2, 'text_version', '1'), (3, 'build', '1')])
table('i' + 's' * 13, 602, multi)
table('is' + 'i' * 15, 6, oasis_tab)
table('iiiis', 201, oasis_up)
table('iiii', 200, seed_up)
table('isissfsisii', 10, quest_tab)
table('iiiii', 200, quest_up)
table('iiiii', 100, quest_all)
table('issiiiiiiiiiii', 4, explore)
table('isiiffiiiiiiii', 20, artifact)
table('iis', 300, artifact_bonus)
table('isiiiii', 7, shop_heart)
table('isiifissi', 11, shop_gem)
table('isiiii', 50, achieve)
table('iii', 6, music_lv)
table('issiis', 9, bgm)
table('isi', 185, music_code)
table('ii', 81, dialog)
table('ii', 12, dialog_ad)
table('iiiiiiiiiis', 11, tutorial)
table('isiisii', 3, land)

with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), 'TableDB.bytes'), 'wb') as f:
    f.write(out)
